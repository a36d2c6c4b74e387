/*
 * Keeps shared program settings and values in static fields behind plain get/set properties, so
 * any code in the program can read or overwrite them without holding an instance. The setters
 * store whatever they are given, with no checks or locking, and the last value written is what
 * every later read returns.
 */
namespace TelreTro
{
    public static class GlobalVars
    {
        private static string _origDBfilespec = "";
        public static string origDBfilespec { get { return _origDBfilespec; } set { _origDBfilespec = value; } }

        private static string _aTempDBFilespec1 = "";
        public static string aTempDBFilespec1 { get { return _aTempDBFilespec1; } set { _aTempDBFilespec1 = value; } }

        private static string _activeInstrument = "";
        public static string activeInstrument { get { return _activeInstrument; } set { _activeInstrument = value; } }

        private static string _angAccuracy = "";
        public static string angAccuracy { get { return _angAccuracy; } set { _angAccuracy = value; } }

        private static string _EDMAccuracy = "";
        public static string EDMAccuracy { get { return _EDMAccuracy; } set { _EDMAccuracy = value; } }

        private static string _EDMppm = "";
        public static string EDMppm { get { return _EDMppm; } set { _EDMppm = value; } }

        private static string _InstCOMnum = "";
        public static string InstCOMnum { get { return _InstCOMnum; } set { _InstCOMnum = value; } }

        /// <summary>
        /// Starts at 99, and the setter accepts any int, including zero or negative values.
        /// </summary>
        private static int _MaxStationsNum = 99;
        public static int MaxStationsNum { get { return _MaxStationsNum; } set { _MaxStationsNum = value; } }

        /// <summary>
        /// Stays false until some caller sets it.
        /// </summary>
        private static bool _DeleteFrames = false;
        public static bool DeleteFrames { get { return _DeleteFrames; } set { _DeleteFrames = value; } }

        private static string _UserSelection = "";
        public static string UserSelection { get { return _UserSelection;} set { _UserSelection = value; } }

        /// <summary>
        /// A single slot, so each write replaces the previous message.
        /// </summary>
        private static string _globalMsg = "";
        public static string globalMsg { get { return _globalMsg; } set { _globalMsg = value; } }
    };
}
