/*
 * Top-level option record kept as a data contract, nesting the default, adventure, battle and
 * dungeon option sets. The constructor fills the user and system fields and creates each nested
 * set, whose own constructor applies its defaults. gameSeriale, eqCode and productName are not set
 * here, so they stay null until SetSeriale or other code assigns them. GetSaveTarget and
 * GetSaveNumber work out slot numbers from currentUserNo and currentUserPage.
 */
using System.Runtime.Serialization;

using UniRx;

using CoreSystem.SoundManager;
using CoreSystem.DataBase;

namespace CoreSystem
{
	[DataContract]
	public
	class OptionDataSet
	{
		/// <summary>
		/// フルスクリーン on/off
		/// </summary>
		/// <value><c>true</c> if full screen; otherwise, <c>false</c>.</value>
		[DataMember]
		public	bool					fullScreen;
		[DataMember]
		public	int						currentUserNo;
		[DataMember]
		public	string					currentUserName;
		[DataMember]
		public	int						newUserNo;
		[DataMember]
		public	int						currentUserPage;
		[DataMember]
		public	int						debugLevel;
		[DataMember]
		public	string					systemInfo;
		[DataMember]
		public	string					systemInfo2;
		[DataMember]
		public	DefaultDataSet			defaultOption;
		[DataMember]
		public	AdvOptionDataSet		advOption;
		[DataMember]
		public	BattleOptionDataSet		battleOption;
		[DataMember]
		public	DungeonOptionDataSet	dungeonOption;
		[DataMember]
		public	string					gameSeriale;
		[DataMember]
		public	string					eqCode;
		[DataMember]
		public	string					productName;
		
		public
		OptionDataSet()
		{
				fullScreen			= false;
				currentUserNo		= 1;
				currentUserName		= string.Empty;
				newUserNo			= -1;
				currentUserPage		= 0;
				debugLevel			= 0;
				systemInfo			= string.Empty;
				systemInfo2			= string.Empty;
				defaultOption		= new DefaultDataSet();
				advOption			= new AdvOptionDataSet();
				battleOption		= new BattleOptionDataSet();
				dungeonOption		= new DungeonOptionDataSet();
		}
		
		/// <summary>
		/// Wraps currentUserNo into the range 1..n. With n = 3, user 4 gives ((4-1)%3)+1 = 2. A
		/// user number of 0 or below returns 0. An n of 0 throws DivideByZeroException from the %
		/// operator.
		/// </summary>
		public
		int GetSaveTarget(int n)
		{
			if( currentUserNo > 0 )
			{
				return ((currentUserNo-1)%n)+1;
			}
			else
			{
				return 0;
			}
		}
		
		/// <summary>
		/// Turns a slot on the current page into an absolute number at ten slots per page: page 2,
		/// slot 3 gives 23. A slot of 0 or below is returned unchanged, with no page offset added.
		/// </summary>
		public
		int GetSaveNumber(int n)
		{
			if( n > 0 )
			{
				return (currentUserPage*10) + n;
			}
			else
			{
				return n;
			}
		}
		
		public
		void SetSeriale(string s, string n)
		{
			gameSeriale = s;
			eqCode		= n;
		}
		
		public
		object OnTestOutPut()
		{
			// Returns the instance itself as object, so callers get the live settings and not a
			// copy.
			return this;
		}
	}
}
