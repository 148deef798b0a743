/*
 * Holds the deserialized node graph: system settings plus node lists keyed by file name without
 * extension. After deserialization the settings object gets a back-reference to the whole graph,
 * which lets NodeSystemDataSave.FindGuid look up a node's guid by numeric id or by name in a given
 * file, or in the route manager's current nodes when no file is named. Failed lookups return null
 * nodes or empty guid strings rather than throwing.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CoreSystem.RootManager
{
	/// <summary>
	/// ノードグラフ全体 (ReadData で読み込む)
	/// </summary>
	[DataContract]
	public class RootManagerDatas
	{
		[DataMember]
		public NodeSystemDataSave nodeSystem = new NodeSystemDataSave();

		/// <summary>
		/// ファイル名 (拡張子なし) ごとのノード
		/// </summary>
		[DataMember]
		public Dictionary<string, NodeDataSave> nodeFiles = new Dictionary<string, NodeDataSave>();

		[OnDeserialized]
		void OnDeserialized(StreamingContext context)
		{
			// The back-reference is set only here, so a graph built in code without deserializing
			// leaves datas null and file lookups return empty.
			nodeSystem.datas = this;
		}

		public NodeDataSave GetNodeDataSave(string file)
		{
			NodeDataSave nd;
			// Directory and extension are both stripped, so "scenario/ch1.json" and "ch1" find the
			// same entry.
			return nodeFiles.TryGetValue(System.IO.Path.GetFileNameWithoutExtension(file), out nd) ? nd : null;
		}
	}

	/// <summary>
	/// ノードグラフの設定
	/// </summary>
	[DataContract]
	public class NodeSystemDataSave
	{
		[DataContract]
		public class GameVersionSet
		{
			[DataMember]
			public string optionString = string.Empty;
		}

		/// <summary>
		/// 開始ファイル
		/// </summary>
		[DataMember]
		public string startNode = string.Empty;

		/// <summary>
		/// タイトルのあるファイル
		/// </summary>
		[DataMember]
		public string rootFile = string.Empty;

		/// <summary>
		/// セーブタイトル (ノードの saveTitle が番号)
		/// </summary>
		[DataMember]
		public List<string> saveTitle = new List<string>();

		[DataMember]
		public GameVersionSet gameVersions = new GameVersionSet();

		internal RootManagerDatas datas;

		NodeDataSave Find(string file)
		{
			if (string.IsNullOrEmpty(file))
			{
				// An empty file name means the route manager's currently loaded nodes, or null if
				// no manager exists.
				return RootManager.Instance == null ? null : RootManager.Instance.nodedatas;
			}
			return datas == null ? null : datas.GetNodeDataSave(file);
		}

		public string FindGuid(int n, string file)
		{
			NodeDataSave nd = Find(file);
			return nd == null ? string.Empty : nd.FindGuid(n);
		}

		public string FindGuid(string n, string file)
		{
			NodeDataSave nd = Find(file);
			return nd == null ? string.Empty : nd.FindGuid(n);
		}
	}

	/// <summary>
	/// 1ファイル分のノード
	/// </summary>
	[DataContract]
	public class NodeDataSave
	{
		[DataMember]
		public List<RootManagerDataNode> nodes = new List<RootManagerDataNode>();

		public RootManagerDataNode FindNodesGuid(string guid)
		{
			// Gives null when no node has this guid.
			return nodes.Find(a => a.guid == guid);
		}

		public string FindGuid(int id)
		{
			// The first node with a matching id wins.
			RootManagerDataNode nd = nodes.Find(a => a.id == id);
			return nd == null ? string.Empty : nd.guid;
		}

		public string FindGuid(string name)
		{
			RootManagerDataNode nd = nodes.Find(a => a.Name == name);
			return nd == null ? string.Empty : nd.guid;
		}
	}

	/// <summary>
	/// シーンタイプ (DefaultRootClass の RootManagerSceneTypeAttribute から作る)
	/// </summary>
	public class NodeType
	{
		public string Types { get; private set; }
		public string Events { get; private set; }
		public string Files { get; private set; }

		public NodeType(string types, string events, string files)
		{
			Types = types;
			Events = events;
			Files = files;
		}
	}

	/// <summary>
	/// ノードの sceneType の値
	/// </summary>
	public static class RootSceneMenu
	{
		public const int AvgName = 1;
		public const int Avg = 2;
		public const int Title = 3;
		public const int Movie = 4;
		public const int Splash = 5;
		public const int OnSpecial = 6;
		public const int AvgMode = 7;
		public const int AvgNameReset = 9;
		public const int OnMainMenu = 10;
		public const int Slg = 11;
		public const int Battle = 12;
		public const int Rpg = 13;
		public const int TopUser = 14;
		public const int MissionResult = 15;
	}
}
