// Plain stand-in of the native pop-up plug-in (not the plug-in): no native UI. Showing a pop-up
// records it as the open one; the host answers it with one of its buttons, which raises OnComplete
// with that button's MNDialogResult.
using System;
using MobileNativePopups;
using UnityEngine;

namespace MobileNativePopups
{
    public abstract class MNPopup
    {
        readonly MNDialogResult[] results;

        public static MNPopup Open { get; private set; }

        public string Title { get; private set; }
        public string Message { get; private set; }
        public string[] Buttons { get; private set; }

        public Action<MNDialogResult> OnComplete = delegate { };

        static MNPopup() { UnityHost.Resetting += () => Open = null; }

        protected MNPopup(string title, string message, string[] buttons, MNDialogResult[] results)
        {
            Title = title;
            Message = message;
            Buttons = buttons;
            this.results = results;
        }

        protected void Show()
        {
            Open = this;
            Debug.Log("native pop-up: " + Title + " [" + string.Join(" | ", Buttons) + "]");
        }

        // The player taps a button of the open pop-up.
        public static void Answer(string button)
        {
            MNPopup popup = Open;
            int index = Array.IndexOf(popup.Buttons, button);
            if (index < 0)
                throw new ArgumentException("The open pop-up has no button " + button);
            Open = null;
            popup.OnComplete(popup.results[index]);
        }
    }
}

// The pop-ups themselves are in the global namespace, as the scripts call them.
// Shown by Start().
public class MobileNativeRateUs : MNPopup
{
    public MobileNativeRateUs(string title, string message, string yes, string later, string no)
        : base(title, message, new[] { yes, later, no }, new[] { MNDialogResult.RATED, MNDialogResult.REMIND, MNDialogResult.DECLINED }) { }

    public void Start() { Show(); }
}

// Shown when made.
public class MobileNativeDialog : MNPopup
{
    public MobileNativeDialog(string title, string message, string yes, string no)
        : base(title, message, new[] { yes, no }, new[] { MNDialogResult.YES, MNDialogResult.NO })
    {
        Show();
    }
}

public class MobileNativeMessage : MNPopup
{
    public MobileNativeMessage(string title, string message)
        : base(title, message, new[] { "Ok" }, new[] { MNDialogResult.CLOSED })
    {
        Show();
    }
}
