// The phone the app runs on: its screen as text, the messages shown over it (alerts, toasts, notifications,
// opened addresses, errors) and the typed commands. Everything the app touches runs on the main thread.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace DrameVik.Host
{
    public sealed partial class Phone
    {
        public const string Help = "Órdenes: tap N | type N TEXTO | pick N VALOR | swipe N left|right | answer TEXTO | back | gps LAT LON | gps off|on | photo ARCHIVO | sleep | resume | quit";

        readonly UiThread ui;
        readonly List<string> messages = new List<string>();
        IReadOnlyList<string> screen = new string[0];

        internal Phone(UiThread ui)
        {
            this.ui = ui;
        }

        // How long a command may keep the app busy before the screen is shown anyway.
        public TimeSpan Wait { get; set; } = TimeSpan.FromSeconds(30);

        public bool Closed { get; internal set; }

        // The screen as the last command left it: numbered lines.
        public IReadOnlyList<string> Lines => screen;

        // The number of the first line holding the text (0 when none does).
        public int Find(string text)
        {
            return screen.Select((l, i) => l.Contains(text) ? i + 1 : 0).FirstOrDefault(n => n > 0);
        }

        public void Show(string message)
        {
            lock (messages)
            {
                messages.Add(message);
            }
        }

        internal Task<string> Ask(string text, IList<string> choices)
        {
            var question = new Question { Text = text, Choices = choices };
            lock (questions)
            {
                questions.Add(question);
            }
            return question.Answer.Task;
        }

        // Runs one typed command, waits until the app has nothing left to do and returns the screen.
        public string Do(string command)
        {
            string[] words = (command ?? "quit").Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string verb = words.Length > 0 ? words[0] : "";
            string rest = string.Join(" ", words.Skip(verb == "answer" || verb == "gps" || verb == "photo" ? 1 : 2));
            try
            {
                ui.Send(_ => Act(verb, words, rest), null);
            }
            catch (Exception e)
            {
                Failed(e);
            }
            Refresh();
            return string.Join(Environment.NewLine, Messages.Concat(screen));
        }

        // What was shown over the screen since the last command: given once.
        public IReadOnlyList<string> Messages
        {
            get
            {
                lock (messages)
                {
                    var shown = messages.ToList();
                    messages.Clear();
                    return shown;
                }
            }
        }

        void Act(string verb, string[] words, string rest)
        {
            Line line = null;
            if (words.Length > 1 && int.TryParse(words[1], out int n) && n >= 1 && n <= lines.Count)
            {
                line = lines[n - 1];
            }
            switch (verb)
            {
                case "":
                    break;
                case "tap" when line?.Tap != null:
                    line.Tap();
                    break;
                case "type" when line?.Type != null:
                    line.Type(rest);
                    break;
                case "swipe" when line?.Swipe != null:
                    line.Swipe(rest != "right");
                    break;
                case "pick" when line?.Pick != null:
                    line.Pick(rest);
                    break;
                case "answer":
                    Question question;
                    lock (questions)
                    {
                        question = questions.LastOrDefault();
                    }
                    if (question == null)
                    {
                        Show("No hay ninguna pregunta abierta.");
                        break;
                    }
                    Reply(question, question.Choices != null && int.TryParse(rest, out int c) && c >= 1 && c <= question.Choices.Count ? question.Choices[c - 1] : rest);
                    break;
                case "back":
                    Back();
                    break;
                case "gps" when rest == "off" || rest == "on":
                    Xamarin.Essentials.Geolocation.Enabled = rest == "on";
                    break;
                case "gps":
                    string[] at = rest.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    Position(double.Parse(at[0], CultureInfo.InvariantCulture), double.Parse(at[1], CultureInfo.InvariantCulture));
                    break;
                case "photo":
                    // The camera's next photo is this image file.
                    Xamarin.Essentials.MediaPicker.DevicePhotoPath = rest;
                    break;
                case "sleep":
                    Application.Current.SendSleep();
                    break;
                case "resume":
                    Application.Current.SendResume();
                    break;
                case "quit":
                    Application.Current.SendSleep();
                    Closed = true;
                    break;
                default:
                    Show(line == null && verb != "tap" && verb != "type" && verb != "pick" && verb != "swipe" ? Help : "Esa línea no admite " + verb + ".");
                    break;
            }
        }

        // The back key: closes the question, then the top popup, then goes back in
        // the navigation stack; a page that overrides OnBackButtonPressed decides for itself.
        void Back()
        {
            Question question;
            lock (questions)
            {
                question = questions.LastOrDefault();
            }
            var popups = PopupNavigation.PopupStack;
            if (question != null)
            {
                Reply(question, null);
            }
            else if (popups.Count > 0)
            {
                if (!(Overrides(popups[popups.Count - 1]) && popups[popups.Count - 1].SendBackButtonPressed()))
                {
                    PopupNavigation.PopAsync();
                }
            }
            else if (!Application.Current.MainPage.SendBackButtonPressed())
            {
                Show("(La aplicación pasaría a segundo plano: use sleep.)");
            }
        }

        // A new start ends this run: its open questions are closed, so the code awaiting them ends and the
        // main thread goes idle again.
        internal void Abandon()
        {
            lock (questions)
            {
                questions.ToList().ForEach(q => Reply(q, null));
            }
            Settle();
        }

        // The device's position, as the gps command or DRAMEVIK_GPS sets it.
        internal void Position(double latitude, double longitude)
        {
            Xamarin.Essentials.Geolocation.DeviceLocation = new Xamarin.Essentials.Location(latitude, longitude);
            Gps.Device.Move(latitude, longitude);
        }

        static bool Overrides(PopupPage page)
        {
            var method = page.GetType().GetMethod("OnBackButtonPressed", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return method.DeclaringType != typeof(Page) && method.DeclaringType != typeof(PopupPage);
        }

        internal void Failed(Exception e)
        {
            Show("[Error] " + e.GetType().Name + ": " + e.Message);
            Console.Error.WriteLine(e);
        }

        // Waits until the app is idle (or waits for an answer), shows the pages now in sight and builds the screen.
        internal void Refresh()
        {
            for (int round = 0; round < 10; round++)
            {
                Settle();
                IReadOnlyList<string> built = null;
                ui.Send(_ => built = Render(), null);
                if (built != null)
                {
                    screen = built;
                    return;
                }
            }
        }

        void Settle()
        {
            var watch = Stopwatch.StartNew();
            int quiet = 0;
            while (watch.Elapsed < Wait && quiet < 5)
            {
                bool asking;
                lock (questions)
                {
                    asking = questions.Count > 0;
                }
                quiet = ui.Idle || asking ? quiet + 1 : 0;
                Thread.Sleep(10);
            }
        }
    }
}
