/*
 * Stand-in for the Omni-Rig radio-control COM server, which only runs on Windows with a radio
 * attached. It holds only the members QSO Memory Book calls. The rig's state comes from the
 * environment variable OMNIRIG_RIG1, read on every access:
 *   unset              - Omni-Rig is not installed: creating OmniRigX throws COMException.
 *   "OFFLINE"          - the rig is not online.
 *   "<hertz> <mode>"   - online at that frequency and mode, e.g. "14074000 PM_DIG_U".
 */
using System;
using System.Runtime.InteropServices;

namespace OmniRig
{
    public enum RigStatusX
    {
        ST_OFFLINE,
        ST_ONLINE
    }

    public enum RigParamX
    {
        PM_SSB_U,
        PM_SSB_L,
        PM_CW_U,
        PM_CW_L,
        PM_DIG_U,
        PM_DIG_L,
        PM_AM,
        PM_FM
    }

    public class OmniRigX
    {
        // HRESULT of an unregistered COM class (REGDB_E_CLASSNOTREG).
        private const int ClassNotRegistered = unchecked((int)0x80040154);

        public OmniRigX()
        {
            RigX.ReadSetting();
        }

        public RigX Rig1 { get; } = new RigX();

        internal static COMException NotRegistered() =>
            new COMException("Omni-Rig is not registered (OMNIRIG_RIG1 is not set).", ClassNotRegistered);
    }

    public class RigX
    {
        public RigStatusX Status =>
            ReadSetting().Equals("OFFLINE", StringComparison.OrdinalIgnoreCase)
                ? RigStatusX.ST_OFFLINE
                : RigStatusX.ST_ONLINE;

        public int FreqA => int.Parse(OnlinePart(0));

        public RigParamX Mode => (RigParamX)Enum.Parse(typeof(RigParamX), OnlinePart(1), true);

        internal static string ReadSetting() =>
            Environment.GetEnvironmentVariable("OMNIRIG_RIG1")?.Trim() ?? throw OmniRigX.NotRegistered();

        private static string OnlinePart(int index)
        {
            string[] parts = ReadSetting().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 2)
                throw new FormatException("OMNIRIG_RIG1 must be OFFLINE or \"<hertz> <mode>\".");
            return parts[index];
        }
    }
}
