/*
 * Shows the radio frequency and its lock state, read through a COM interface, and lets the user
 * lock, unlock, refresh and edit the frequency. The interface comes from application resources set
 * up at startup. When it is unavailable, the page falls back to a dummy setting of -1, unlocked,
 * which also blocks writes. All state lives in one Settings value: reads replace it whole, the
 * lock button toggles it and writes it back, and the text box edits its frequency in place.
 * UpdateDisplay redraws the box and button after each change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Phone.Controls;

namespace RadioAccess
{
    public partial class MainPage : PhoneApplicationPage
    {
        #region Variables

        // Radio access COM interface
        private IRadioAccessInterface radioInterface;

        private Settings currSettings;

        #endregion

        #region Constructor

        // Constructor
        public MainPage()
        {
            InitializeComponent();
            this.trace.Visibility = Visibility.Visible;

            InitializeCOMObject();

            currSettings = GetPhoneSettings();
            UpdateDisplay();

            SetNumericScope(this.frequencyBox);
        }

        private void InitializeCOMObject()
        {
            try
            {
                // Indexing a missing key also throws, so if App stored nothing the catch below is
                // reached and radioInterface stays null.
                uint comStatus = (uint)Application.Current.Resources["OddtComStatus"];
                if (comStatus == 0)
                {
                    radioInterface = (IRadioAccessInterface)Application.Current.Resources["OddtCom"];
                }
                else
                {
                    throw new Exception(String.Format("can't load com dll: {0}", comStatus));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Reads current setting from the com object.
        /// </summary>
        private Settings GetPhoneSettings()
        {
            Settings comSettings = new Settings();

            if (radioInterface == null)
            {
                comSettings = Settings.dummySettings;
                trace.Text = "radioInterface == null";
                return comSettings;
            }

            bool ok_f = false;
            bool ok_fl = false;
            try
            {
                // One call fills both fields, so the two flags below are always set together:
                // either both reads succeeded or neither did.
                radioInterface.RadioGetFrequency(out comSettings.frequencyLocked, out comSettings.frequency);
                ok_f = true;
                ok_fl = true;
            }
            catch (Exception ex)
            {
                trace.Text = "[f] Exception: " + ex.Message;
                // On failure the fields fall back to -1 and unlocked, which WritePhoneSettings
                // then refuses to send.
                comSettings.frequency = Settings.dummySettings.frequency;
                comSettings.frequencyLocked = Settings.dummySettings.frequencyLocked;
            }

            if (ok_f && ok_fl)
                trace.Text = "Got settings from phone!";
            else
                trace.Text += "; Frequency: " + (ok_f ? "ok" : "failed") + ", frequencyLocked: " + (ok_fl ? "ok" : "failed");

            return comSettings;
        }

        private void WritePhoneSettings()
        {
            // ChangeSetting only accepts 0 to 99999, so a frequency of -1 here can only come from
            // the dummy settings.
            if (radioInterface == null || currSettings.frequency == Settings.dummySettings.frequency)
            {
                trace.Text = "Can't write settings";
                return;
            }
            try
            {
                // Writes the lock state and the frequency together, so toggling the lock also
                // sends whatever frequency is currently held in memory, unless it is the dummy -1.
                radioInterface.RadioSetFrequency(currSettings.frequencyLocked, currSettings.frequency);
                trace.Text = "Wrote settings to phone!";
            }
            catch (Exception ex)
            {
                trace.Text = "Exception: " + ex.Message;
            }
        }

        private void SetNumericScope(TextBox tb)
        {
            // The TelephoneNumber scope asks the soft keyboard for a digit layout instead of the
            // full keyboard.
            System.Windows.Input.InputScopeName name = new System.Windows.Input.InputScopeName();
            name.NameValue = System.Windows.Input.InputScopeNameValue.TelephoneNumber;
            System.Windows.Input.InputScope inputScopeNumber = new System.Windows.Input.InputScope();
            inputScopeNumber.Names.Add(name);
            tb.InputScope = inputScopeNumber;
        }

        /// <summary>
        /// Updates UI with new settings.
        /// </summary>
        private void UpdateDisplay()
        {
            // The box shows the number with a suffix, for example 1234 " (locked)". The button
            // text names the action that would flip the current state.
            if (currSettings.frequencyLocked)
            {
                this.frequencyBox.Text = currSettings.frequency + " (locked)";
                this.lockUnlockButton.Content = "Unlock";
            }
            else
            {
                this.frequencyBox.Text = currSettings.frequency + " (unlocked)";
                this.lockUnlockButton.Content = "Lock";
            }
        }

        /// <summary>
        /// Updates an integer setting based on values that user has entered in textbox.
        /// If invalid value, the old setting is used.
        /// </summary>
        private void ChangeSetting(TextBox tb, ref int setting)
        {
            string newValueStr = tb.Text;
            int newValue;
            // The suffix makes the displayed text unparsable, so leaving the box unedited keeps
            // the old value. Typing 250 sets 250, while -5, 100000 or letters are ignored. Either
            // way, UpdateDisplay rewrites the box.
            if (Int32.TryParse(newValueStr, out newValue) && newValue >= 0 && newValue <= 99999)
            {
                setting = newValue;
            }
            UpdateDisplay();
        }

        #endregion

        #region Button event handlers

        private void lockUnlockButton_Click(object sender, RoutedEventArgs e)
        {
            // The flag is flipped in memory first, so if the write is skipped or throws, the page
            // still shows the new state until the next refresh.
            currSettings.frequencyLocked = !currSettings.frequencyLocked;
            WritePhoneSettings();
            UpdateDisplay();
        }
        private void refreshButton_Click(object sender, RoutedEventArgs e)
        {
            currSettings = GetPhoneSettings();
            UpdateDisplay();
        }

        #endregion

        #region Textbox event handlers

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            // Selecting all the text means the first keystroke replaces both the number and its
            // suffix.
            tb.SelectionStart = 0;
            tb.SelectionLength = tb.Text.Length;
        }

        private void frequencyBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Passing the field by ref works because currSettings is a field, not a property, so
            // the new value lands in the stored struct.
            ChangeSetting((TextBox)sender, ref this.currSettings.frequency);
        }

        #endregion

        private void TextBox_KeyUpOrDown(object sender, KeyEventArgs e)
        {
            trace.Text = "KeyUpOrDown: " + e.Key.ToString();

            // Only the numeric keypad digits pass through; every other key, including editing
            // keys, is marked handled.
            switch (e.Key)
            {
                case Key.NumPad0:
                case Key.NumPad1:
                case Key.NumPad2:
                case Key.NumPad3:
                case Key.NumPad4:
                case Key.NumPad5:
                case Key.NumPad6:
                case Key.NumPad7:
                case Key.NumPad8:
                case Key.NumPad9:
                    break;
                default:
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// A value type, so assignments such as currSettings = GetPhoneSettings() copy both fields.
        /// </summary>
        private struct Settings
        {
            public int frequency;
            public bool frequencyLocked;

            /// <summary>
            /// Builds a fresh copy on each access; -1 is the marker that WritePhoneSettings checks
            /// for.
            /// </summary>
            public static Settings dummySettings
            {
                get
                {
                    Settings s;
                    s.frequency = -1;
                    s.frequencyLocked = false;
                    return s;
                }
            }

            public override string ToString()
            {
                return "(freq=" + frequency + ", " + ((frequencyLocked) ? "locked" : "unlocked") + ")";
            }
        }
    }
}
