/*
 * Gives every data set class protected shortcuts to shared game state: the save held in
 * UserDataSet.Save, static data sets on UserDataSet, and the LDMapBaseDataSet and FunctionDataSet
 * singletons. Every shortcut is marked IgnoreDataMember, so none is written when a derived class
 * is serialized as a DataContract. Each getter reads its source again on every access.
 */
using System.Runtime.Serialization;

[DataContract]
public abstract class DataSetBase
{
    #region function
    [IgnoreDataMember]
    protected UserDataSet userData
    {
        // Reading Save on each call means every shortcut built on userData follows whichever save
        // object is current.
        get { return UserDataSet.Save; }
    }

    [IgnoreDataMember]
    protected DataSet.GameData gameD
    {
        get { return userData.gameData; }
    }

    [IgnoreDataMember]
    protected DataSet.UnitDataControl unitD
    {
        get { return userData.unitData; }
    }

    [IgnoreDataMember]
    protected DataSet.DivisionDataControl divisionD
    {
        get { return userData.divisions; }
    }

    [IgnoreDataMember]
    protected DataSet.PartyDataControl partyD
    {
        get { return userData.partys; }
    }

    [IgnoreDataMember]
    protected DataSet.LDUnitDataSet unitDS
    {
        // unitDS, missionDS, itemDS and passiveDS come from static members of UserDataSet, not
        // from the save.
        get { return UserDataSet.unitDataSet; }
    }

    [IgnoreDataMember]
    protected DataSet.LDMapBaseDataSet mapBaseDS
    {
        get { return DataSet.LDMapBaseDataSet.Instance; }
    }

    [IgnoreDataMember]
    protected DataSet.LDMissionDataSet missionDS
    {
        get { return UserDataSet.missionDataSet; }
    }

    [IgnoreDataMember]
    protected DataSet.LDItemDataSet itemDS
    {
        get { return UserDataSet.itemDataSet; }
    }
    
    [IgnoreDataMember]
    protected DataSet.ItemDataControl itemDC
    {
        get { return userData.itemData; }
    }

    [IgnoreDataMember]
    protected DataSet.LDPassiveDataSet passiveDS
    {
        get { return UserDataSet.passiveDataSet; }
    }

    [IgnoreDataMember]
    protected SkillConfig.SkillListControl skillListC
    {
        get { return userData.skillList; }
    }

    /// <summary>
    /// Unlike the other shortcuts, this one is public.
    /// </summary>
    [IgnoreDataMember]
	public FunctionDataSet funcDS
	{
        get { return FunctionDataSet.Instance; }
    }
    #endregion
}
