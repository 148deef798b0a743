/*
 * Marks the user data as a data contract with the serialized gameData member.
 */
using System.Runtime.Serialization;

/// <summary>
/// ユーザーデータ (セーブスロットに保存する)
/// </summary>
[DataContract]
public partial class UserDataSet : UserDataSetBase<UserDataSet>
{
	[DataMember]
	public DataSet.GameData gameData = new DataSet.GameData();
}
