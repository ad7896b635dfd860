/*
 * Keeps browser-style navigation history as two stacks of (display text, path) pairs around a
 * current entry. Go pushes the current entry onto the back stack and clears the forward stack.
 * GoBack and GoForward move entries across through track. Changed fires after each of these calls,
 * and the history arrays list the most recent entry first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelviMex.Cow.History
{
    class HistoryManager
    {
        public event EventHandler Changed;
        string currentPath;
        string currentText;
        Stack<KeyValuePair<string, string>> backHistory;
        Stack<KeyValuePair<string, string>> forwardHistory;

        public string CurrentPath { get { return currentPath; } }
        public string CurrentText { get { return currentText; } }
        public KeyValuePair<string,string>[] BackHistory { get { return backHistory.ToArray(); } }
        public KeyValuePair<string,string>[] ForwardHistory { get { return forwardHistory.ToArray(); } }

        public HistoryManager()
        {
            backHistory = new Stack<KeyValuePair<string, string>>();
            forwardHistory = new Stack<KeyValuePair<string, string>>();
            currentPath = null;
            currentText = null;
        }

        public void Go(string text, string path)
        {
            forwardHistory.Clear();
            if (currentPath != null)
            {
                backHistory.Push(new KeyValuePair<string, string>(currentText, currentPath));
            }
            currentText = text;
            currentPath = path;
            change();
        }

        /// <summary>
        /// count is 1-based: 1 returns the most recent back path, because Stack.ToArray lists the
        /// top first. Null means fewer entries exist.
        /// </summary>
        public string GetPrevPath(int count)
        {
            if (backHistory.Count < count)
                return null;
            return backHistory.ToArray()[count - 1].Value;
        }

        public string GetNextPath(int count)
        {
            if (forwardHistory.Count < count)
                return null;
            return forwardHistory.ToArray()[count - 1].Value;
        }

        public void GoBack()
        {
            GoBack(1);
        }

        /// <summary>
        /// count must not exceed the number of back entries, or Pop on an empty stack throws; a
        /// non-null GetPrevPath(count) confirms it fits.
        /// </summary>
        public void GoBack(int count)
        {
            track(forwardHistory, backHistory, count);
            change();
        }

        public void GoForward()
        {
            GoForward(1);
        }

        public void GoForward(int count)
        {
            track(backHistory, forwardHistory, count);
            change();
        }

        /// <summary>
        /// Pushes the current entry onto from and pops count entries from to, and the last entry
        /// popped becomes current. For example, with back holding [B, A] (top B) and current C,
        /// GoBack(2) pushes C then B onto forward, and A becomes current. An entry whose text is
        /// null is not pushed.
        /// </summary>
        void track(Stack<KeyValuePair<string,string>> from, Stack<KeyValuePair<string,string>> to, int count)
        {
            KeyValuePair<string, string> current = new KeyValuePair<string, string>(null, null);
            if (currentPath != null)
                current = new KeyValuePair<string, string>(currentText, currentPath);
            for (int i = 0; i < count; ++i)
            {
                if (current.Key != null)
                    from.Push(current);
                current = to.Pop();
            }
            currentText = current.Key;
            currentPath = current.Value;
        }

        void change()
        {
            if (Changed != null)
                Changed(this, new EventArgs());
        }
    }
}
