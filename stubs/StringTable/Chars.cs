namespace CalnoVia.MINEREX5.SolutionEngine
{
    /// <summary>
    /// Stand-in for the hidden strings of the engine (005 SolutionPersonalizeImpl and others), named by their place in the hidden pool. The texts are not in
    /// the code base: like the string table stand-in, each one is a placeholder made from its own
    /// name, the same name giving the same text. String_WJ is the first code of imported base data
    /// and the numbered ones are the personal config keys.
    /// </summary>
    public static class Chars
    {
        public static string String_WJ { get { return "CWJ"; } }

        public static string String_2058 { get { return "C2058"; } }

        public static string String_2114 { get { return "C2114"; } }

        public static string String_2164 { get { return "C2164"; } }

        public static string String_2204 { get { return "C2204"; } }
    }
}
