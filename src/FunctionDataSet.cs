/*
 * Holds one instance of each of seven helper classes behind the static Instance. Initialize builds
 * a fresh set and replaces Instance. Until Initialize runs, Instance is null. The helpers reach
 * one another through it via FunctionDataSetBase._funcDS, so Initialize has to run before any
 * helper method that uses _funcDS.
 */
using FunctionDataSets;
using UnityEngine;

public class FunctionDataSet
{
    public static FunctionDataSet Instance { get; private set; }

    public UnitDataFunction unitDataF { get; private set; }
    public DivisionDataFunction divisionDataF { get; private set; }
    public PartyDataFunction partyDataF { get; private set; }
    public CalcStatusFunction calcStatusF { get; private set; }
    public SkillsControlFunction skillsControlF { get; private set; }
    public BattleCalcFunction battleCalcF { get; private set; }
    public ItemDataFunction itemDataF { get; private set; }

    public FunctionDataSet()
    {
        unitDataF = new UnitDataFunction();
        divisionDataF = new DivisionDataFunction();
        partyDataF = new PartyDataFunction();
        calcStatusF = new CalcStatusFunction();
        skillsControlF = new SkillsControlFunction();
        battleCalcF = new BattleCalcFunction();
        itemDataF = new ItemDataFunction();
    }

    public static void Initialize()
    {
        Instance = new FunctionDataSet();
    }
}
