/*
 * Backs an on-screen keyboard: commands from the view either inject key strokes into the system
 * input stream through the Win32 keybd_event call or show and hide the keys. KeyPress accepts a
 * Windows Forms key value or a string; modifier keys only toggle sticky flags, and other keys are
 * sent wrapped in presses and releases of the modifiers that apply. While the keys are visible the
 * keyboard's size follows the main window's content size, and while hidden it is a fixed 75 by 75;
 * each size change is announced through OnPropertyChanged.
 */
using System;

namespace ValsaVik.Common.Controls
{
    using System;
    using System.Runtime.InteropServices;
    using ValsaVik.Common.MVVM;
    using swc = System.Windows.Controls;
    using ValsaVik.Common.Logging;
    using System.Windows;

    internal class KeyboardViewModel : ViewModelBase
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern void keybd_event(
           byte bVk,
           byte bScan,
           uint dwFlags,
           UIntPtr dwExtraInfo
           );

        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint SendInput(
           uint nInputs,
           ref INPUT pInputs,
           int cbSize
           );

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern short VkKeyScan(
           char ch
           );

        [DllImport("user32.dll")]
        public static extern IntPtr GetMessageExtraInfo();

        public const int INPUT_KEYBOARD = 1;
        public const int KEYEVENTF_EXTENDEDKEY = 0x0001;
        public const int KEYEVENTF_KEYUP = 0x0002;

        private Command keyPressCommand = null;
        private Command hideKeyboardCommand = null;
        private Command showKeyboardCommand = null;

        public KeyboardViewModel()
        {
            ComputeDimensions();
        }

        /// <summary>
        /// Created on first access and reused afterwards, as are the other two commands.
        /// </summary>
        public Command KeyPressCommand
        {
            get
            {
                if (keyPressCommand == null)
                {
                    keyPressCommand = new Command(param => KeyPress(param));
                }

                return keyPressCommand;
            }
        }


        /// <summary>
        /// Any other parameter type is ignored; each character of a string is sent on its own with
        /// the shift state VkKeyScan reports for it, not the sticky flags.
        /// </summary>
        private void KeyPress(object path)
        {
            if (path is System.Windows.Forms.Keys)
                PressKey((System.Windows.Forms.Keys)path);
            else if (path is string)
            {
                string text = (string)path;
                for (var i = 0; i < text.Length; i++)
                {
                    char c = text[i];
                    PressKey(c);
                }
            }
        }

        public Command HideKeyboard
        {
            get
            {
                if (hideKeyboardCommand == null)
                {
                    hideKeyboardCommand = new Command(p => HideKeyboardCommandAction(), p => CanExecuteHideKeyboardCommand());
                }

                return hideKeyboardCommand;
            }
        }

        /// <summary>
        /// Hides the keys and sets the same 75 by 75 size that ComputeDimensions gives while
        /// collapsed.
        /// </summary>
        private void HideKeyboardCommandAction()
        {
            KeysVisibility = System.Windows.Visibility.Collapsed;
            KeyboardHeight = 75;
            KeyboardWidth = 75;
            OnPropertyChanged("KeyboardHeight");
            OnPropertyChanged("KeyboardWidth");
        }

        private bool CanExecuteHideKeyboardCommand()
        {
            return true;
        }



        public Command ShowKeyboard
        {
            get
            {
                if (showKeyboardCommand == null)
                {
                    showKeyboardCommand = new Command(p => ShowKeyboardCommandAction(), p => CanExecuteShowKeyboardCommand());
                }

                return showKeyboardCommand;
            }
        }

        /// <summary>
        /// Visibility must be set before ComputeDimensions, since that method picks the size from
        /// it.
        /// </summary>
        private void ShowKeyboardCommandAction()
        {
            KeysVisibility = System.Windows.Visibility.Visible;
            ComputeDimensions();
            OnPropertyChanged("KeyboardHeight");
        }

        private bool CanExecuteShowKeyboardCommand()
        {
            return true;
        }

        /// <summary>
        /// Sticky modifier flags toggled by PressKey(Keys); Shift, Ctrl and Alt apply to the next
        /// non-modifier key sent as a Keys value, while CapsLock is only toggled and announced.
        /// </summary>
        public bool Shift { get; set; }
        public bool Alt { get; set; }
        public bool Ctrl { get; set; }
        public bool CapsLock { get; set; }

        /// <summary>
        /// Static, so the visibility is shared by every instance; its default is Visible, so a new
        /// instance is sized for visible keys unless another instance has hidden them.
        /// </summary>
        private static System.Windows.Visibility keysVisibility;
        public System.Windows.Visibility KeysVisibility
        {
            get
            {
                return keysVisibility;
            }
            set
            {
                keysVisibility = value;
                OnPropertyChanged("KeysVisibility");
            }
        }

        public int KeyboardHeight { get; set; }

        public int KeyboardWidth { get; set; }


        private void ComputeDimensions()
        {

            if (KeysVisibility == System.Windows.Visibility.Visible)
            {
                // Needs Application.Current.MainWindow to be set; content that is not a
                // FrameworkElement, or that has no layout size yet, gets a fixed 846 by 769.
                if (Application.Current.MainWindow.Content is FrameworkElement)
                {

                    var h = ((FrameworkElement)Application.Current.MainWindow.Content).ActualHeight;
                    var w = ((FrameworkElement)Application.Current.MainWindow.Content).ActualWidth;

                    if (w <= 0 || h <= 0)
                    {
                        KeyboardHeight = 846;
                        KeyboardWidth = 769;
                    }
                    else if (w > h)
                    {
                        // Landscape: half the content height, with the width from a fixed 2.2741
                        // ratio; content of 1920 by 1080 gives 540 high and 1228 wide.
                        KeyboardHeight = (int)(h / 2);
                        KeyboardWidth = (int)(KeyboardHeight * 2.2741);
                    }
                    else
                    {
                        // Portrait: 90% of the content width, with the height from the same ratio;
                        // content 800 wide gives 720 wide and 316 high.
                        KeyboardWidth = (int)(w * 0.9);
                        KeyboardHeight = (int)(KeyboardWidth / 2.2741);
                    }
                }
                else
                {
                    KeyboardHeight = 846;
                    KeyboardWidth = 769;
                }
            }
            else
            {
                KeyboardHeight = 75;
                KeyboardWidth = 75;
            }

            OnPropertyChanged("KeyboardHeight");
            OnPropertyChanged("KeyboardWidth");

        }


        /// <summary>
        /// Modifier keys never reach the system here; they only flip their flag and raise a change
        /// so the view can show the latched state.
        /// </summary>
        private void PressKey(System.Windows.Forms.Keys key)
        {
            if (key == System.Windows.Forms.Keys.Shift)
            {
                Shift = !Shift;
                OnPropertyChanged("Shift");
            }
            else if (key == System.Windows.Forms.Keys.Alt)
            {
                Alt = !Alt;
                OnPropertyChanged("Alt");
            }
            else if (key == System.Windows.Forms.Keys.Control)
            {
                Ctrl = !Ctrl;
                OnPropertyChanged("Ctrl");
            }
            else if (key == System.Windows.Forms.Keys.Capital)
            {
                CapsLock = !CapsLock;
                OnPropertyChanged("CapsLock");
            }
            else
                PressKey(key, Shift, Ctrl, Alt);
        }

        private void PressKey(char c)
        {
            // VkKeyScan packs the virtual key into the low byte and the shift state into the high
            // byte; -1 means the character has no key in the current layout, so nothing is sent.
            short vkResult = VkKeyScan(c);
            if (vkResult == -1)
                return;
            System.Windows.Forms.Keys key = (System.Windows.Forms.Keys)(vkResult & 0xff);
            // Shift state bits are 1 for Shift, 2 for Ctrl and 4 for Alt; for example a result of
            // 0x0141 gives key 0x41 with only Shift set.
            int shiftState = vkResult >> 8;

            bool shift = (shiftState & 0x01) != 0;
            bool ctrl = (shiftState & 0x02) != 0;
            bool alt = (shiftState & 0x04) != 0;

            PressKey(key, shift, ctrl, alt);
        }

        private void PressKey(System.Windows.Forms.Keys key, bool shift, bool ctrl, bool alt)
        {

            // Modifiers go down before the key and come up after it, so the receiving window sees
            // one combined stroke.
            if (shift)
                keybd_event((byte)System.Windows.Forms.Keys.LShiftKey, 0x45, KEYEVENTF_EXTENDEDKEY | 0, (UIntPtr)(0));
            if (alt)
                keybd_event((byte)System.Windows.Forms.Keys.LMenu, 0x45, KEYEVENTF_EXTENDEDKEY | 0, (UIntPtr)(0));
            if (ctrl)
                keybd_event((byte)System.Windows.Forms.Keys.LControlKey, 0x45, KEYEVENTF_EXTENDEDKEY | 0, (UIntPtr)(0));

            // Simulate a key press
            keybd_event((byte)key, 0x45, KEYEVENTF_EXTENDEDKEY | 0, (UIntPtr)(0));


            // Simulate a key release
            keybd_event((byte)key, 0x45, KEYEVENTF_EXTENDEDKEY | KEYEVENTF_KEYUP, (UIntPtr)(0));

            if (shift)
                keybd_event((byte)System.Windows.Forms.Keys.LShiftKey, 0x45, KEYEVENTF_EXTENDEDKEY | KEYEVENTF_KEYUP, (UIntPtr)(0));
            if (alt)
                keybd_event((byte)System.Windows.Forms.Keys.LMenu, 0x45, KEYEVENTF_EXTENDEDKEY | KEYEVENTF_KEYUP, (UIntPtr)(0));
            if (ctrl)
                keybd_event((byte)System.Windows.Forms.Keys.LControlKey, 0x45, KEYEVENTF_EXTENDEDKEY | KEYEVENTF_KEYUP, (UIntPtr)(0));

        }



        #region " Structures "

        [StructLayout(LayoutKind.Explicit)]
        public struct INPUT
        {
            [FieldOffset(0)]
            public int type;
            [FieldOffset(4)]
            public KEYBDINPUT ki;
        }

        public struct KEYBDINPUT
        {
            public ushort wVk;
            public ushort wScan;
            public uint dwFlags;
            public uint time;
            public IntPtr dwExtraInfo;
        }

        #endregion
    }
}
