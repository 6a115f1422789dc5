// The phone's screen as text: the top page (or the popup above it, or the dialog above that) as numbered
// lines, and the typed commands that stand in for the finger.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Syncfusion.ListView.XForms;
using Syncfusion.SfAutoComplete.XForms;
using Syncfusion.SfChart.XForms;
using Syncfusion.SfDataGrid.XForms;
using Syncfusion.SfSchedule.XForms;
using Syncfusion.XForms.BadgeView;
using Xamarin.Forms;

namespace DrameVik.Host
{
    /// <summary>
    /// One numbered row of the screen. A null action means the matching command is refused for that
    /// row with "Esa línea no admite …".
    /// </summary>
    public sealed class Line
    {
        public string Text;
        public Action Tap;
        public Action<string> Type;
        public Action<string> Pick;
        public Action<bool> Swipe;

        /// <summary>
        /// Swipe is left out, so a list row that only swipes still counts as plain; Row uses this
        /// to decide which inner lines merge into the row's text.
        /// </summary>
        public bool Plain => Tap == null && Type == null && Pick == null;
    }

    // A question waiting for the typed answer: an alert, a confirm, a choice or a text.
    sealed class Question
    {
        public string Text;
        public IList<string> Choices;
        /// <summary>
        /// Continuations are not run inside TrySetResult, so the code awaiting an answer resumes
        /// later instead of inside Reply.
        /// </summary>
        public TaskCompletionSource<string> Answer = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
    }

    public sealed partial class Phone
    {
        /// <summary>
        /// Rebuilt by each Render. A command's number N means lines[N - 1].
        /// </summary>
        readonly List<Line> lines = new List<Line>();
        readonly List<Question> questions = new List<Question>();
        /// <summary>
        /// The pages in sight after the last Render, compared with the new set to raise Appearing
        /// and Disappearing.
        /// </summary>
        List<Page> shown = new List<Page>();

        // Builds the screen on the main thread; pages that came into sight appear, those gone disappear.
        IReadOnlyList<string> Render()
        {
            lines.Clear();
            Question question;
            lock (questions)
            {
                // The newest question is the one on top, so it is the one shown and answered.
                question = questions.LastOrDefault();
            }
            var now = new List<Page>();
            Page page = Application.Current?.MainPage;
            if (page != null)
            {
                WalkPage(page, now);
            }
            // Each popup clears the lines, so only the topmost popup is listed, yet every popup's
            // pages still join the in-sight set.
            foreach (Page popup in PopupNavigation.PopupStack)
            {
                lines.Clear();
                WalkPage(popup, now);
            }
            // A question hides everything beneath it. Without choices its header line takes typed
            // text; with choices each choice is a tappable line.
            if (question != null)
            {
                lines.Clear();
                Add("== " + question.Text + " ==", null, question.Choices == null ? t => Reply(question, t) : null);
                foreach (string choice in question.Choices ?? new string[0])
                {
                    Add("[" + choice + "]", () => Reply(question, choice));
                }
            }
            foreach (Page gone in shown.Except(now))
            {
                // Pages leaving sight get Disappearing before new pages get Appearing.
                gone.SendDisappearing();
            }
            foreach (Page come in now.Except(shown))
            {
                // The page is marked platform-enabled before Appearing, so layout-dependent code
                // in its handlers runs.
                come.IsPlatformEnabled = true;
                come.SendAppearing();
            }
            // The comparison is order-sensitive. On any change the result is null, so Refresh
            // waits for the app again and renders anew, because Appearing handlers may alter the
            // page.
            bool changed = !now.SequenceEqual(shown);
            shown = now;
            return changed ? null : lines.Select((l, i) => (i + 1).ToString().PadLeft(2) + ". " + l.Text).ToList();
        }

        void Reply(Question question, string answer)
        {
            lock (questions)
            {
                // The question is removed before it is answered. TrySetResult makes a second reply
                // to the same question do nothing; a null answer means it was dismissed.
                questions.Remove(question);
            }
            question.Answer.TrySetResult(answer);
        }

        void WalkPage(Page page, List<Page> now)
        {
            // The page joins the in-sight set before its children. A navigation page adds no lines
            // of its own, only those of its current page.
            now.Add(page);
            switch (page)
            {
                case NavigationPage nav:
                    WalkPage(nav.CurrentPage, now);
                    return;
                case TabbedPage tabs:
                    foreach (Page tab in tabs.Children)
                    {
                        // The current tab is marked with "*", and tapping a tab line switches to
                        // that tab.
                        Add("<" + tab.Title + ">" + (tab == tabs.CurrentPage ? " *" : ""), () => tabs.CurrentPage = tab);
                    }
                    WalkPage(tabs.CurrentPage, now);
                    return;
            }
            if (!string.IsNullOrEmpty(page.Title))
            {
                Add("== " + page.Title + " ==");
            }
            foreach (ToolbarItem item in page.ToolbarItems)
            {
                // Activating runs the toolbar item's Clicked handlers and command as a real press
                // would.
                Add("[" + item.Text + "]", ((IMenuItemController)item).Activate);
            }
            Walk(NavigationPage.GetTitleView(page));
            // Only a ContentPage has Content to list; other pages show just their title and
            // toolbar.
            Walk((page as ContentPage)?.Content);
        }

        void Walk(Element element, bool own = true)
        {
            // An invisible element is skipped with all its children.
            if (element == null || element is VisualElement v && !v.IsVisible)
            {
                return;
            }
            // own is false when Row walks its own row element, so the same tap recognizer is not
            // picked up again and recursion stops. Buttons are excluded because they get their own
            // click line.
            var tap = own && element is View view && !(element is Button) ? view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() : null;
            if (tap != null)
            {
                Row(element, () => tap.SendTapped((View)element));
                return;
            }
            switch (element)
            {
                case Label label:
                    // Formatted text is read as its spans joined with no separator.
                    Add(label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text);
                    break;
                case Button button:
                    Add("[" + (button.Text ?? Icon(button)) + "]", button.SendClicked);
                    break;
                case ImageButton image:
                    Add("[" + Icon(image) + "]", image.SendClicked);
                    break;
                case Image photo when photo.Source is StreamImageSource:
                    // An image from bytes (a photo): its file name is unknown.
                    Add("(foto)");
                    break;
                case SearchBar search:
                    Add("Buscar " + search.Placeholder + ": «" + search.Text + "»", null, t =>
                    {
                        search.Text = t;
                        search.OnSearchButtonPressed();
                    });
                    break;
                case Entry entry:
                    // A password shows one star per character: "abc" appears as «***».
                    Add(entry.Placeholder + ": «" + (entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text) + "»", null, t =>
                    {
                        // Focus is set before the text and Completed, and cleared after them, so
                        // the Focused and Unfocused handlers bracket the change.
                        Focus(entry, true);
                        entry.Text = t;
                        entry.SendCompleted();
                        Focus(entry, false);
                    });
                    break;
                case Editor editor:
                    Add(editor.Placeholder + ": «" + editor.Text + "»", null, t =>
                    {
                        editor.Text = t;
                        editor.SendCompleted();
                    });
                    break;
                case Picker picker:
                    // With items A and B and index 1 selected, and no title, the line reads
                    // "Lista: B (A / B)".
                    Add((picker.Title ?? "Lista") + ": " + (picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "") + " (" + string.Join(" / ", picker.Items) + ")", null, null, t =>
                    {
                        Focus(picker, true);
                        // Choose accepts an item's exact text, otherwise a 1-based number.
                        picker.SelectedIndex = Choose(picker.Items, t);
                        Focus(picker, false);
                    });
                    break;
                case DatePicker date:
                    Add("Fecha: " + date.Date.ToString("dd/MM/yyyy"), null, null,
                        t => date.Date = DateTime.ParseExact(t, "dd/MM/yyyy", CultureInfo.InvariantCulture));
                    break;
                case TimePicker time:
                    // The typed time is read with TimeSpan.Parse, e.g. "14:30".
                    Add("Hora: " + time.Time.ToString(@"hh\:mm"), null, null, t => time.Time = TimeSpan.Parse(t, CultureInfo.InvariantCulture));
                    break;
                case Switch toggle:
                    // Tapping flips the switch; picking sets it from Yes.
                    Add("Interruptor: " + (toggle.IsToggled ? "sí" : "no"), () => toggle.IsToggled = !toggle.IsToggled, null, t => toggle.IsToggled = Yes(t));
                    break;
                case CheckBox check:
                    // The check box's Text is read by reflection. When there is no such property,
                    // the line is just the box mark.
                    Add((check.IsChecked ? "[x] " : "[ ] ") + check.GetType().GetProperty("Text")?.GetValue(check), () => check.IsChecked = !check.IsChecked, null,
                        t => check.IsChecked = Yes(t));
                    break;
                case RadioButton radio:
                    // Tapping a radio button only checks it; it never unchecks.
                    Add((radio.IsChecked ? "(o) " : "( ) ") + radio.Content, () => radio.IsChecked = true);
                    break;
                case Stepper stepper:
                    Add("Valor: " + stepper.Value, null, null, t => stepper.Value = double.Parse(t, CultureInfo.InvariantCulture));
                    break;
                case ActivityIndicator busy:
                    if (busy.IsRunning)
                    {
                        Add("(cargando...)");
                    }
                    break;
                case SfListView list:
                    for (int i = 0; i < list.Children.Count; i++)
                    {
                        // at records where this row's own line will sit, because Row adds that
                        // line first; the swipe action is attached to it.
                        int row = i, at = lines.Count;
                        Row(list.Children[i], () => list.TapItem(row));
                        lines[at].Swipe = toLeft => list.SwipeItem(row, toLeft);
                    }
                    // A list that loads more on scroll gets an extra line that scrolls it to the
                    // end.
                    if (list.LoadMoreOption == LoadMoreOption.AutoOnScroll)
                    {
                        Add("> (desplazar al final)", list.ScrollToEnd);
                    }
                    break;
                case SfAutoComplete auto:
                    // The first child is walked as the input; each later child is a suggestion
                    // label. A suggestion is tappable only while its index is within Suggestions.
                    Walk(auto.Children[0]);
                    for (int i = 1; i < auto.Children.Count; i++)
                    {
                        int row = i - 1;
                        Add("  " + ((Label)auto.Children[i]).Text, row < auto.Suggestions.Count ? () => auto.TapItem(row) : null);
                    }
                    break;
                case SfDataGrid grid:
                    for (int i = 0; i < grid.Rows.Count; i++)
                    {
                        int row = i;
                        Add(grid.RowText(i), () => grid.TapRow(row));
                    }
                    break;
                case SfSchedule schedule:
                    var appointments = schedule.Appointments;
                    for (int i = 0; i < appointments.Count; i++)
                    {
                        int row = i;
                        // Typing a date and hour (dd/MM/yyyy HH:mm) on an appointment drags it there.
                        Add(schedule.AppointmentText(appointments[i]), () => schedule.TapAppointment(row),
                            t => schedule.DropAppointment(row, DateTime.ParseExact(t, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture)));
                    }
                    break;
                case Xamarin.Forms.GoogleMaps.Map map:
                    foreach (var pin in map.Pins)
                    {
                        Add("* " + pin.Label + " (" + pin.Address + ")");
                    }
                    break;
                case SfChart chart:
                    foreach (ChartSeries series in chart.Series)
                    {
                        // Each item becomes "X Y", its two bound properties read by reflection; a
                        // series without items shows only its label.
                        Add(series.Label + ": " + string.Join(", ", (series.ItemsSource ?? new object[0]).Cast<object>()
                            .Select(i => Value(i, series.XBindingPath) + " " + Value(i, series.YBindingPath))));
                    }
                    break;
                // Without badge text, the badge line and this walk of its content are skipped.
                case SfBadgeView badge when !string.IsNullOrEmpty(badge.BadgeText):
                    Add("(" + badge.BadgeText + ")");
                    Walk(badge.Content);
                    break;
                case Layout layout:
                    // Layout children are walked in order, so the lines follow the layout's child
                    // order.
                    foreach (Element child in ((ILayoutController)layout).Children)
                    {
                        Walk(child);
                    }
                    break;
            }
        }

        // One tappable row: the plain texts inside it joined on one line, its own controls after it.
        void Row(Element row, Action tap)
        {
            int start = lines.Count;
            // With no tap, the element is walked as usual. With a tap, own is false so the row's
            // own recognizer is ignored.
            Walk(row, tap == null);
            if (tap == null)
            {
                return;
            }
            // If a row holds labels "Ana" and "10:00" and an Entry, it becomes "> Ana | 10:00"
            // followed by the Entry's own line.
            var inner = lines.Skip(start).ToList();
            lines.RemoveRange(start, inner.Count);
            string text = string.Join(" | ", inner.Where(l => l.Plain && !string.IsNullOrWhiteSpace(l.Text)).Select(l => l.Text.Trim()));
            // A row with no readable text falls back to its icon file.
            Add("> " + (text.Length > 0 ? text : Icon(row)), tap);
            lines.AddRange(inner.Where(l => !l.Plain));
        }

        /// <summary>
        /// A null path or missing property gives null, which shows as an empty value.
        /// </summary>
        static object Value(object item, string path) => path == null ? null : item?.GetType().GetProperty(path)?.GetValue(item);

        // What a control without text shows: its image file.
        static string Icon(Element element)
        {
            // Only a FileImageSource has a file name. Otherwise logical children are searched
            // depth-first for the first non-empty icon, ending with "".
            var source = (element as Image)?.Source ?? (element as ImageButton)?.Source ?? (element as Button)?.ImageSource;
            return source is FileImageSource file ? "(" + file.File + ")"
                : ((IElementController)element).LogicalChildren.Select(Icon).FirstOrDefault(t => t.Length > 0) ?? "";
        }

        void Add(string text, Action tap = null, Action<string> type = null, Action<string> pick = null)
        {
            // A plain line with nothing readable (empty, or only icon-font glyphs) is not shown.
            if (text != null && text.Any(c => !char.IsWhiteSpace(c) && char.GetUnicodeCategory(c) != UnicodeCategory.PrivateUse)
                || tap != null || type != null || pick != null)
            {
                lines.Add(new Line { Text = text ?? "", Tap = tap, Type = type, Pick = pick });
            }
        }

        // As on the phone, typing or picking takes the focus and leaving gives it back.
        static void Focus(VisualElement element, bool focused)
        {
            ((IVisualElementController)element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, focused);
        }

        static int Choose(IList<string> choices, string value)
        {
            int found = choices.IndexOf(value);
            // A value that is neither an item nor a number makes int.Parse throw. Send carries the
            // exception back to Do, which reports it as an error message.
            return found >= 0 ? found : int.Parse(value) - 1;
        }

        static bool Yes(string value)
        {
            // Matching ignores case and surrounding spaces; anything else means off.
            return new[] { "sí", "si", "1", "true" }.Contains(value.Trim().ToLowerInvariant());
        }
    }
}
