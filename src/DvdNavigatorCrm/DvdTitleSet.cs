using System;
using System.Collections.Generic;
using DVDInfo;

namespace DvdNavigatorCrm
{
    // Gathers the program chains of every title set on a disc, read by ParseIFO, into one list.
    public class DvdTitleSet
    {
        /// <summary>
        /// One program chain, with the IFO file it was read from.
        /// </summary>
        public class ProgramChain
        {
            private static readonly ParseIFO parser = new ParseIFO();

            public ParseIFO.Program_Chain_Type Chain;
            public string IFO_FileName = "";

            public ProgramChain(ParseIFO.Program_Chain_Type chain, string ifoFileName)
            {
                this.Chain = chain;
                this.IFO_FileName = ifoFileName;
            }

            public ParseIFO.DVD_Time_Type PlayBackTime
            {
                get { return this.Chain.PlayBackTime; }
            }

            public string PlayBackTimeToString(ref ParseIFO.DVD_Time_Type PlayBack)
            {
                return parser.PlayBackTimeToString(ref PlayBack);
            }
        }

        /// <summary>
        /// The chains found by the last GetProgramChainsFromIFOs, title set by title set in the
        /// order of their IFO file names; empty when the folder has no VIDEO_TS.IFO.
        /// </summary>
        public static ProgramChain[] Allchains = new ProgramChain[0];

        /// <summary>
        /// dir is the VIDEO_TS folder, ending with a path separator.
        /// </summary>
        public static void GetProgramChainsFromIFOs(string dir)
        {
            ParseIFO.IFO_VST_Parse[] before = ParseIFO.mIFO_VTS_Array;
            new ParseIFO().GetProgramChainsFromIFOs(dir);
            // ParseIFO leaves its array as it was when it reads nothing.
            if (ReferenceEquals(before, ParseIFO.mIFO_VTS_Array))
            {
                Allchains = new ProgramChain[0];
                return;
            }

            // The file listing comes in no set order; sort the title sets by file name.
            List<ParseIFO.IFO_VST_Parse> sets = new List<ParseIFO.IFO_VST_Parse>();
            foreach (ParseIFO.IFO_VST_Parse set in ParseIFO.mIFO_VTS_Array)
            {
                if (set != null) sets.Add(set);
            }
            sets.Sort((a, b) => string.Compare(a.IFO_FileName, b.IFO_FileName, StringComparison.OrdinalIgnoreCase));

            List<ProgramChain> chains = new List<ProgramChain>();
            foreach (ParseIFO.IFO_VST_Parse set in sets)
            {
                foreach (ParseIFO.Program_Chain_Type chain in set.ProgramChainInformation)
                {
                    if (chain != null) chains.Add(new ProgramChain(chain, set.IFO_FileName));
                }
            }
            Allchains = chains.ToArray();
        }
    }
}
