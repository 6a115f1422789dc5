// Stand-in for Acr.UserDialogs: UserDialogs.Instance and the dialogs the app opens. They go to the host's
// screen through two hooks the host sets: Show (alerts, toasts, loading shown and hidden) and Ask (a
// confirm, a choice or a date waits for the typed answer). By default they use the console.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public enum MaskType
    {
        Black,
        Clear,
        Gradient,
        None
    }

    public enum ToastPosition
    {
        Top,
        Bottom
    }

    public interface IUserDialogs
    {
        IDisposable Alert(string message, string title = null, string okText = null);
        Task AlertAsync(string message, string title = null, string okText = null);
        IDisposable Confirm(ConfirmConfig config);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null);
        IDisposable ActionSheet(ActionSheetConfig config);
        Task<DatePromptResult> DatePromptAsync(DatePromptConfig config);
        void ShowLoading(string message = null, MaskType? maskType = null);
        void HideLoading();
        IDisposable Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null);
        IDisposable Toast(ToastConfig config);
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new UserDialogsImpl();

        // Host hook: puts one line on the screen.
        public static Action<string> Show { get; set; } = Console.WriteLine;

        // Host hook: shows a question with its choices (null: free text) and gives back the answer
        // (one of the choices, or the typed text); null means cancelled.
        public static Func<string, IList<string>, Task<string>> Ask { get; set; } = AskOnConsole;

        private static Task<string> AskOnConsole(string question, IList<string> choices)
        {
            Console.WriteLine(question);
            for (int i = 0; choices != null && i < choices.Count; i++)
            {
                Console.WriteLine("  " + (i + 1) + ". " + choices[i]);
            }
            string line = Console.In.ReadLine()?.Trim();
            if (choices != null && line != null)
            {
                line = int.TryParse(line, out int n) && n >= 1 && n <= choices.Count ? choices[n - 1]
                    : choices.Contains(line) ? line : null;
            }
            return Task.FromResult(line);
        }
    }

    public class UserDialogsImpl : IUserDialogs
    {
        private string loading;

        public IDisposable Alert(string message, string title = null, string okText = null)
        {
            UserDialogs.Show("[Alerta] " + Text(title, message));
            // Disposing the returned object does nothing here, unlike Acr.UserDialogs, where it
            // dismisses the dialog; okText is also ignored.
            return new Closer(null);
        }

        public Task AlertAsync(string message, string title = null, string okText = null)
        {
            Alert(message, title, okText);
            return Task.CompletedTask;
        }

        public IDisposable Confirm(ConfirmConfig config)
        {
            Answer(config);
            return new Closer(null);
        }

        private async void Answer(ConfirmConfig config)
        {
            bool ok = await ConfirmAsync(config.Message, config.Title, config.OkText, config.CancelText);
            config.OnAction?.Invoke(ok);
        }

        public async Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null)
        {
            okText = okText ?? ConfirmConfig.DefaultOkText;
            string answer = await UserDialogs.Ask(Text(title, message), new[] { okText, cancelText ?? ConfirmConfig.DefaultCancelText });
            return answer == okText;
        }

        public IDisposable ActionSheet(ActionSheetConfig config)
        {
            Choose(config);
            return new Closer(null);
        }

        private async void Choose(ActionSheetConfig config)
        {
            var texts = config.Options.Select(o => o.Key).ToList();
            if (config.CancelText != null)
            {
                texts.Add(config.CancelText);
            }
            string answer = await UserDialogs.Ask(config.Title, texts);
            int chosen = texts.IndexOf(answer);
            if (chosen >= 0 && chosen < config.Options.Count)
            {
                config.Options[chosen].Value?.Invoke();
            }
            else
            {
                config.OnCancel?.Invoke();
            }
        }

        public async Task<DatePromptResult> DatePromptAsync(DatePromptConfig config)
        {
            string question = "Fecha (dd/MM/yyyy)";
            if (config.MinimumDate.HasValue || config.MaximumDate.HasValue)
            {
                question += " entre " + config.MinimumDate?.ToString("dd/MM/yyyy") + " y " + config.MaximumDate?.ToString("dd/MM/yyyy");
            }
            string answer = await UserDialogs.Ask(Text(config.Title, question), null);
            bool ok = DateTime.TryParseExact(answer, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date)
                && (config.MinimumDate == null || date >= config.MinimumDate.Value.Date)
                && (config.MaximumDate == null || date <= config.MaximumDate.Value);
            return new DatePromptResult(ok, date);
        }

        /// <summary>
        /// maskType is ignored here, whereas the library applies it to the loading overlay.
        /// </summary>
        public void ShowLoading(string message = null, MaskType? maskType = null)
        {
            loading = message ?? "";
            UserDialogs.Show("[Cargando] " + message);
        }

        public void HideLoading()
        {
            if (loading != null)
            {
                loading = null;
                UserDialogs.Show("[Carga terminada]");
            }
        }

        /// <summary>
        /// onCancel and cancelText are ignored, so no cancel button is offered; in the library they
        /// add one.
        /// </summary>
        public IDisposable Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null)
        {
            if (show)
            {
                ShowLoading(title, maskType);
            }
            return new Closer(HideLoading);
        }

        public IDisposable Toast(ToastConfig config)
        {
            // Position, Duration and BackgroundColor are ignored here, whereas Acr.UserDialogs
            // applies them to the toast.
            UserDialogs.Show("[Aviso] " + config.Message);
            return new Closer(null);
        }

        private static string Text(string title, string message)
        {
            return string.IsNullOrEmpty(title) ? message : title + ": " + message;
        }

        private sealed class Closer : IDisposable
        {
            private Action close;

            public Closer(Action close)
            {
                this.close = close;
            }

            public void Dispose()
            {
                close?.Invoke();
                close = null;
            }
        }
    }
}
