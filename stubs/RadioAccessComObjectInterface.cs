// Stand-in for the native radio access component and the phone radio behind it, kept in memory.
using System;

namespace RadioAccess
{
    public static class RadioAccessComObjectInterface
    {
        private const uint E_NOINTERFACE = 0x80004002;

        private static readonly Radio radio = new Radio();

        /// <summary>
        /// Hands out the one radio for IID_IRadioAccessInterface; any other interface is refused.
        /// </summary>
        public static uint GetComObject(Guid iid, out object comObject)
        {
            if (iid != new Guid(ComGuids.IID_IRadioAccessInterface))
            {
                comObject = null;
                return E_NOINTERFACE;
            }
            comObject = radio;
            return 0;
        }

        /// <summary>
        /// Keeps the lock state and frequency last set; starts unlocked at 0.
        /// </summary>
        private class Radio : IRadioAccessInterface
        {
            private bool enabled;
            private int frequency;

            public void RadioGetFrequency(out bool enabled, out int frequency)
            {
                enabled = this.enabled;
                frequency = this.frequency;
            }

            public void RadioSetFrequency(bool enabled, int frequency)
            {
                this.enabled = enabled;
                this.frequency = frequency;
            }
        }
    }
}
