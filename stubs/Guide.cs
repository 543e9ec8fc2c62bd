// Stand-in for Microsoft.Xna.Framework.GamerServices.Guide and MessageBoxIcon, the phone's own
// system dialogs, which no package serves: each dialog is asked on the console. Only the members
// that the game calls are here.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The icon of a message box (a console has none to show).
    /// </summary>
    public enum MessageBoxIcon
    {
        Alert
    }

    /// <summary>
    /// The phone's system dialogs, asked on the console: Begin… prints the dialog and reads one line
    /// of standard input on a background thread; the callback runs on the game thread, in
    /// PhoneComponent.Update, once the line is in.
    /// </summary>
    public static class Guide
    {
        #region Fields
        /// <summary>
        /// Dialogs answered whose callbacks have not run yet
        /// </summary>
        private static readonly ConcurrentQueue<Dialog> Answered = new ConcurrentQueue<Dialog>();
        /// <summary>
        /// Dialogs whose callbacks have not run yet
        /// </summary>
        private static int Waiting;
        #endregion

        #region Propertys
        /// <summary>
        /// True while a dialog waits for its answer
        /// </summary>
        public static bool IsVisible
        {
            get { return Waiting > 0; }
        }
        #endregion

        #region Method
        /// <summary>
        /// Asks for a line of text
        /// </summary>
        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description,
            string defaultText, AsyncCallback callback, object state)
        {
            Console.WriteLine(title);
            Console.WriteLine(description);
            return Ask(new Dialog(null, callback, state));
        }

        /// <summary>
        /// The text typed: "" for an empty line, null at the end of input
        /// </summary>
        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            result.AsyncWaitHandle.WaitOne();
            return ((Dialog)result).Line;
        }

        /// <summary>
        /// Asks to choose one of the buttons, numbered from 0
        /// </summary>
        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            List<string> list = new List<string>(buttons);
            Console.WriteLine(title);
            Console.WriteLine(text);
            for (int i = 0; i < list.Count; i++)
                Console.WriteLine("{0}: {1}", i, list[i]);
            return Ask(new Dialog(list, callback, state));
        }

        /// <summary>
        /// The index of the button chosen, or null when the line is no button's number
        /// </summary>
        public static int? EndShowMessageBox(IAsyncResult result)
        {
            result.AsyncWaitHandle.WaitOne();
            Dialog dialog = (Dialog)result;
            int index;
            if (dialog.Line != null && int.TryParse(dialog.Line.Trim(), out index) &&
                index >= 0 && index < dialog.Buttons.Count)
                return index;
            return null;
        }

        /// <summary>
        /// Runs the callbacks of the dialogs answered so far, on the calling thread
        /// </summary>
        internal static void RunAnsweredCallbacks()
        {
            Dialog dialog;
            while (Answered.TryDequeue(out dialog))
            {
                Interlocked.Decrement(ref Waiting);
                if (dialog.Callback != null)
                    dialog.Callback(dialog);
            }
        }

        /// <summary>
        /// Reads the answer on a background thread, so that the game keeps running
        /// </summary>
        private static IAsyncResult Ask(Dialog dialog)
        {
            Interlocked.Increment(ref Waiting);
            Thread reader = new Thread(() =>
            {
                dialog.Line = Console.ReadLine();
                dialog.Done.Set();
                Answered.Enqueue(dialog);
            });
            reader.IsBackground = true;
            reader.Start();
            return dialog;
        }
        #endregion

        /// <summary>
        /// A dialog asked and its answer
        /// </summary>
        private class Dialog : IAsyncResult
        {
            public readonly List<string> Buttons;
            public readonly AsyncCallback Callback;
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public string Line;

            public Dialog(List<string> buttons, AsyncCallback callback, object state)
            {
                Buttons = buttons;
                Callback = callback;
                AsyncState = state;
            }

            public object AsyncState { get; private set; }

            public WaitHandle AsyncWaitHandle
            {
                get { return Done; }
            }

            public bool CompletedSynchronously
            {
                get { return false; }
            }

            public bool IsCompleted
            {
                get { return Done.WaitOne(0); }
            }
        }
    }
}
