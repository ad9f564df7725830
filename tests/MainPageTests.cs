/*
 * Drives MainPage through PhoneHost as a user would, typing into frequencyBox and tapping its
 * buttons, then checks what the page shows and what reaches the radio. Each test's App holds the
 * radio under the resource key OddtCom. Open writes the wanted lock state and frequency into that
 * radio before PhoneHost.Open navigates, so the page reads them as it loads. AssertRadio reads the
 * radio back after the taps. Two tests replace that resource instead, one with a radio whose reads
 * throw and one with no radio at all.
 */
using System;
using Xunit;

namespace RadioAccess.Tests
{
    /// <summary>
    /// One class, as App.RootFrame and the radio are shared: each test sets the radio state it needs.
    /// </summary>
    public class MainPageTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own App, which becomes
        /// Application.Current before any navigation.
        /// </summary>
        private readonly App app = new App();

        private IRadioAccessInterface Radio
        {
            get { return (IRadioAccessInterface)this.app.Resources["OddtCom"]; }
        }

        private MainPage Open(bool locked, int frequency)
        {
            this.Radio.RadioSetFrequency(locked, frequency);
            PhoneHost.Open();
            return (MainPage)App.RootFrame.Content;
        }

        private void AssertRadio(bool locked, int frequency)
        {
            bool radioLocked;
            int radioFrequency;
            this.Radio.RadioGetFrequency(out radioLocked, out radioFrequency);
            Assert.Equal(locked, radioLocked);
            Assert.Equal(frequency, radioFrequency);
        }

        [Fact]
        public void StartShowsTheRadioState()
        {
            MainPage page = Open(true, 120);
            Assert.Equal("120 (locked)", page.frequencyBox.Text);
            Assert.Equal("Unlock", page.lockUnlockButton.Content);
            Assert.Equal("Got settings from phone!", page.trace.Text);
        }

        [Fact]
        public void LockWritesTheTypedDigits()
        {
            MainPage page = Open(false, 120);
            // Digits go in as NumPad keys and 'a' as Key.Unknown; the expected 1234 shows the
            // page's KeyDown handling keeps the letter out.
            PhoneHost.Type("frequencyBox", "12a34");
            Assert.Equal("1234", page.frequencyBox.Text);
            PhoneHost.Tap("lockUnlockButton");
            AssertRadio(true, 1234);
            Assert.Equal("1234 (locked)", page.frequencyBox.Text);
            Assert.Equal("Wrote settings to phone!", page.trace.Text);
        }

        [Fact]
        public void LockAfterAFailedReadWritesNoDummyFrequency()
        {
            UnreadableRadio radio = new UnreadableRadio();
            this.app.Resources["OddtCom"] = radio;
            PhoneHost.Open();
            MainPage page = (MainPage)App.RootFrame.Content;
            Assert.Equal("-1 (unlocked)", page.frequencyBox.Text);
            PhoneHost.Tap("lockUnlockButton");
            // Written stays false only if the page never calls RadioSetFrequency after the failed
            // read.
            Assert.False(radio.Written);
            Assert.Equal("Can't write settings", page.trace.Text);
        }

        [Fact]
        public void TextThatIsNoFrequencyKeepsTheOldOne()
        {
            MainPage page = Open(true, 120);
            // Focus alone leaves the shown "120 (locked)" in the box.
            PhoneHost.Type("frequencyBox", "");
            PhoneHost.Tap("lockUnlockButton");
            AssertRadio(false, 120);
            // 100000 is typed while the radio is unlocked; the radio still holds 120 afterwards,
            // so the page locks with the old frequency.
            PhoneHost.Type("frequencyBox", "100000");
            PhoneHost.Tap("lockUnlockButton");
            AssertRadio(true, 120);
            PhoneHost.Type("frequencyBox", "");
            // Setting Text directly, with focus already on the box, leaves it empty without any
            // key events when the button is tapped.
            page.frequencyBox.Text = "";
            PhoneHost.Tap("lockUnlockButton");
            AssertRadio(false, 120);
        }

        [Fact]
        public void RefreshReplacesAnUnsentEdit()
        {
            MainPage page = Open(false, 120);
            PhoneHost.Type("frequencyBox", "555");
            // The radio changes behind the page, so only a fresh read on refresh can show 130.
            this.Radio.RadioSetFrequency(true, 130);
            PhoneHost.Tap("refreshButton");
            Assert.Equal("130 (locked)", page.frequencyBox.Text);
        }

        [Fact]
        public void WithoutRadioThePageShowsTheDummyState()
        {
            // Sets the status to the E_NOINTERFACE value that GetComObject refuses with and
            // removes the radio, so the page opens with no radio.
            this.app.Resources["OddtComStatus"] = 0x80004002u;
            this.app.Resources.Remove("OddtCom");
            PhoneHost.Open();
            MainPage page = (MainPage)App.RootFrame.Content;
            Assert.Equal("-1 (unlocked)", page.frequencyBox.Text);
            Assert.Equal("radioInterface == null", page.trace.Text);
            PhoneHost.Tap("lockUnlockButton");
            Assert.Equal("Can't write settings", page.trace.Text);
        }

        /// <summary>
        /// A radio whose reads fail; it notes whether anything was written to it.
        /// </summary>
        private class UnreadableRadio : IRadioAccessInterface
        {
            public bool Written;

            public void RadioGetFrequency(out bool enabled, out int frequency)
            {
                throw new InvalidOperationException("radio busy");
            }

            public void RadioSetFrequency(bool enabled, int frequency)
            {
                this.Written = true;
            }
        }
    }
}
