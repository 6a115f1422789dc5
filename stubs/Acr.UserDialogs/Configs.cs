// Stand-in for the Acr.UserDialogs settings and results the app passes and reads.
using System;
using System.Collections.Generic;

namespace Acr.UserDialogs
{
    public class ConfirmConfig
    {
        /// <summary>
        /// The defaults here are Spanish; in Acr.UserDialogs these start as "Ok" and "Cancel".
        /// </summary>
        public static string DefaultOkText = "Aceptar";
        public static string DefaultCancelText = "Cancelar";

        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; } = DefaultOkText;
        public string CancelText { get; set; } = DefaultCancelText;
        public Action<bool> OnAction { get; set; }
    }

    public class ActionSheetConfig
    {
        public string Title { get; set; }
        public string CancelText { get; set; }
        public Action OnCancel { get; set; }

        // The choices in the order added: text and what it does.
        public IList<KeyValuePair<string, Action>> Options { get; } = new List<KeyValuePair<string, Action>>();

        public ActionSheetConfig SetTitle(string title)
        {
            Title = title;
            return this;
        }

        /// <summary>
        /// The icon is dropped here, whereas Acr.UserDialogs shows it beside the option.
        /// </summary>
        public ActionSheetConfig Add(string text, Action action = null, string icon = null)
        {
            Options.Add(new KeyValuePair<string, Action>(text, action));
            return this;
        }

        public ActionSheetConfig SetCancel(string text = null, Action action = null)
        {
            CancelText = text ?? ConfirmConfig.DefaultCancelText;
            OnCancel = action;
            return this;
        }
    }

    public class ToastConfig
    {
        public ToastConfig(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
        public ToastPosition Position { get; set; } = ToastPosition.Bottom;
        public TimeSpan Duration { get; set; } = TimeSpan.FromSeconds(2.5);
        public System.Drawing.Color? BackgroundColor { get; set; }

        public ToastConfig SetPosition(ToastPosition position)
        {
            Position = position;
            return this;
        }

        public ToastConfig SetDuration(int millis)
        {
            Duration = TimeSpan.FromMilliseconds(millis);
            return this;
        }

        public ToastConfig SetBackgroundColor(System.Drawing.Color color)
        {
            BackgroundColor = color;
            return this;
        }
    }

    public class DatePromptConfig
    {
        public string Title { get; set; }
        public bool IsCancellable { get; set; } = true;
        public DateTime? MinimumDate { get; set; }
        public DateTime? MaximumDate { get; set; }
    }

    public class DatePromptResult
    {
        public DatePromptResult(bool ok, DateTime selectedDate)
        {
            Ok = ok;
            SelectedDate = selectedDate;
        }

        public bool Ok { get; }
        public DateTime SelectedDate { get; }
    }
}
