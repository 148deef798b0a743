/*
 * Declares public state for the partial battle calculation class, including an index, two flags,
 * three integer lists and a list of active-skill entries.
 */
using System.Collections.Generic;

namespace FunctionDataSets
{
    public partial class BattleCalcFunction : FunctionDataSetBase
    {
        public int initiativeExecIndex;
        public bool flgAssaultchain;
        public bool flgAssaultchainExec;
        public List<int> assaultChainMember;
        public List<int> assaultChainList;
        public List<int> assaultChainStarter;
        public List<BattleCalcFunction.RunActiveSkill> runActiveSkill;
    }
}
