/*
 * Unity component that runs Dijkstra-style cheapest-route searches over a list of nodes, with test
 * runs in Start. mapNodeBase holds a map layout. SetMapNode copies it into mapNode, and the search
 * then writes done, costFromStart and parent into that copy, so each search needs a fresh copy.
 * The call order is: build the base, call SetMapNode, mark endpoints with RootStartGoalSet, then
 * run RootSearch. With a goal, the search follows parent links back from the goal and logs the
 * route. Without one, it expands nodes up to a cost limit and prints the reachable grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using DataSet;

namespace NTDijkstra
{
	public class NTDijkstra : MonoBehaviour
	{
		/// <summary>
		/// Grid dimensions for the square map. Index = row * NODE_WIDTH + column, so MAX_NODE is
		/// 35.
		/// </summary>
		public static readonly int NODE_HEIGHT = 5;
		public static readonly int NODE_WIDTH = 7;
		public static readonly int MAX_NODE = NODE_HEIGHT * NODE_WIDTH;

		/// <summary>
		/// Index into choiceNode of the node whose parent is followed next during route tracing.
		/// </summary>
		private int choiceNodeCount;
		private int goalIndex;      //ゴールしていされていたら、コストを計算するだけ
		private int moveLimit;      //行動しきれるコストを指定

		private List<NTNode> mapNodeBase = DataSetDef.SetInitialize<NTNode>(MAX_NODE);     //マップノード
		private List<NTNode> mapNode = DataSetDef.SetInitialize<NTNode>(MAX_NODE);         //探索に使いながら壊す用
		private List<int> choiceNode = new List<int>();     //求めた移動インデックス

		//マップノードをいつものところへリセット SetMapNode()
		private void SetMapNode()
		{
			mapNode = DataSetDef.ListClassCopy<NTNode>(mapNodeBase);
		}

		//ルートコストの開始終了設定
		private void RootStartGoalSet(int sidx, int gidx, int lmt)
		{
			// The start node is the only node given cost 0, so the first selection pass picks it.
			mapNode[sidx].costFromStart = 0;
			mapNode[sidx].attribute = ENUM_NTNODE_ATTRIBUTE.スタート;

			if ((goalIndex = gidx) > DataSetDef.NONINDEX)
			{
				mapNode[gidx].attribute = ENUM_NTNODE_ATTRIBUTE.ゴール;
				moveLimit = DataSetDef.NONINDEX;		//ゴールが指定されたら行動制限は使わない
			}
			else
			{
				// A limit of zero or below means unlimited range, so every connected node can be
				// expanded.
				moveLimit = (lmt <= 0 ? int.MaxValue : lmt);
			}
		}
		/* ノードの探索　開始 ~ 終了や行動範囲のノードまで */
		private IEnumerator RootSearch()
		{
			NTNode ndFind = null;
			NTNode ndTmp;
			int cost;

			// A goal index above NONINDEX selects the route search. Otherwise a positive moveLimit
			// selects the range search.
			if (goalIndex > DataSetDef.NONINDEX)
			{
				while (true)
				{
					ndFind = null;

					//コスト比較をして未探索で小さいのを探す（製品版ならコストの重さ付けをして、Ａ*探索）
					for (int i = 0; i < mapNode.Count; i++)
					{
						ndTmp = mapNode[i];
						// Done nodes, locked nodes and nodes with a negative costFromStart (not
						// yet reached) are never selected.
						if (ndTmp.done || ndTmp.costFromStart < 0 || ndTmp.attribute == ENUM_NTNODE_ATTRIBUTE.ロック)
						{
							continue;
						}

						if (ndFind == null)
						{
							ndFind = ndTmp;
						}
						else
						{
							// On equal costs the node found first, which has the lower list index,
							// is kept.
							ndFind = (ndTmp.costFromStart >= ndFind.costFromStart ? ndFind : ndTmp);
						}
					}
					//探索なし
					if (ndFind == null || ndFind.attribute == ENUM_NTNODE_ATTRIBUTE.ゴール)
					{
						break;
					}

					//コスト比較の結果、見つかったノードの４方向を調査
					ndFind.done = true;
					// Edges are one-way: a node can be entered only from nodes whose destIndex
					// lists it.
					for (int k = 0; k < ndFind.destIndex.Count; k++)
					{
						ndTmp = mapNode[ndFind.destIndex[k]];
						//ロック属性のは不要
						if (ndTmp.attribute == ENUM_NTNODE_ATTRIBUTE.ロック)
						{
							continue;
						}

						//ノードの計算をして・・
						if (ndTmp.cost == NTNode.CHECK_NO_COST)
						{
							// A node cost of CHECK_NO_COST makes the node impassable, so it is
							// never given a path.
							continue;
						}
						// Each node's cost is the price of entering it. A node reached at 3 whose
						// neighbour costs 2 offers 5, which is kept only if that neighbour was
						// unreached or more expensive.
						cost = ndFind.costFromStart + ndTmp.cost;
						if (ndTmp.costFromStart == NTNode.CHECK_NO_COST || ndTmp.costFromStart > cost)
						{
							ndTmp.costFromStart = cost;
							ndTmp.parent = ndFind.index;
						}
					}
				}

				/* ゴールからスタートへの移動方法 */
				choiceNode = new List<int>();
				choiceNodeCount = 0;

				int idx = goalIndex;

				while (true)
				{
					// The walk goes goal first, so choiceNode ends with the start. A parent of
					// NONINDEX before the start is reached means no route exists, and the list is
					// emptied.
					if (idx == DataSetDef.NONINDEX) { choiceNode.Clear(); break; }	//スタートと繋がっていない：ルートなし
					choiceNode.Add(idx);
					if (mapNode[idx].attribute == ENUM_NTNODE_ATTRIBUTE.スタート)
					{
						break;
					}
					// choiceNodeCount always equals the index of the element just added, so this
					// reads the parent of idx.
					idx = mapNode[choiceNode[choiceNodeCount++]].parent; ;
				}

				PrintLog();
			}
			else if (moveLimit > 0)
			{
				while (true)
				{
					ndFind = null;

					//コスト比較をして未探索で小さいのを探す（製品版ならコストの重さ付けをして、Ａ*探索）
					for (int i = 0; i < mapNode.Count; i++)
					{
						ndTmp = mapNode[i];
						// Nodes whose cost already exceeds moveLimit are never expanded. Their
						// neighbours can still receive over-limit costs, which PrintLog2 then
						// filters out.
						if (ndTmp.done || ndTmp.costFromStart < 0 || ndTmp.costFromStart > moveLimit || ndTmp.attribute == ENUM_NTNODE_ATTRIBUTE.ロック)
						{
							continue;
						}

						if (ndFind == null)
						{
							ndFind = ndTmp;
						}
						else
						{
							ndFind = (ndTmp.costFromStart >= ndFind.costFromStart ? ndFind : ndTmp);
						}
					}
					//探索なし
					if (ndFind == null || ndFind.attribute == ENUM_NTNODE_ATTRIBUTE.ゴール)
					{
						break;
					}

					//コスト比較の結果、見つかったノードの４方向を調査
					ndFind.done = true;
					for (int k = 0; k < ndFind.destIndex.Count; k++)
					{
						ndTmp = mapNode[ndFind.destIndex[k]];
						//ロック属性のは不要
						if (ndTmp.attribute == ENUM_NTNODE_ATTRIBUTE.ロック)
						{
							continue;
						}

						//ノードの計算をして・・
						if (ndTmp.cost == NTNode.CHECK_NO_COST)
						{
							continue;
						}
						cost = ndFind.costFromStart + ndTmp.cost;
						if (ndTmp.costFromStart == NTNode.CHECK_NO_COST || ndTmp.costFromStart > cost)
						{
							ndTmp.costFromStart = cost;
							ndTmp.parent = ndFind.index;
						}
					}
				}
				PrintLog2();
			}
			// There is no yield before this point, so StartCoroutine runs the whole search
			// immediately. That lets Start issue searches one after another on the shared mapNode.
			yield break;
		}

		// Use this for initialization
		void Start()
		{
			//------------------------------------探索テスト（ツリー型）

			SetMapNode_Tree();
			// The tree map has nodes 0 to 20. This searches 0 to 20, then 2 to 18, each on a fresh
			// copy.
			SetMapNode();
			RootStartGoalSet(0, 20, DataSetDef.NONINDEX);
			StartCoroutine(RootSearch());

			SetMapNode();
			RootStartGoalSet(2, 18, DataSetDef.NONINDEX);
			StartCoroutine(RootSearch());


			//------------------------------------探索テスト（ノードが２次元配置）
			SetMapNode_Squares();
			// Costs and the lock are applied to the fresh grid before the copy is taken.
			SetMapNode_Squares_Cost();

			SetMapNode();
			RootStartGoalSet(0, 34, DataSetDef.NONINDEX);
			StartCoroutine(RootSearch());

			SetMapNode_Squares();
			SetMapNode_Squares_Cost();

			SetMapNode();
			// The range run starts at node 17 with a limit of 3 and no goal.
			RootStartGoalSet(17, DataSetDef.NONINDEX, 3);
			StartCoroutine(RootSearch());
		}

		//------------------------------------設定関連
		//マップ作る（２次元ではないツリー型　０～２０）
		private void SetMapNode_Tree()
		{
			// Replaces the base list with 21 nodes whose destIndex lists are given by hand. Costs
			// are 1, except 10 on nodes 6, 8, 11 and 16.
			mapNodeBase = new List<NTNode>();

			int nodeIndex = 0;
			mapNodeBase.Add(new NTNode(nodeIndex++, new List<int>() { 2, 3 }, DataSetDef.NONINDEX, 1, DataSetDef.NONINDEX, ENUM_NTNODE_ATTRIBUTE.無し, false));
			mapNodeBase.Add(new NTNode(nodeIndex++, new List<int>() { 2, 4 }, DataSetDef.NONINDEX, 1, DataSetDef.NONINDEX, ENUM_NTNODE_ATTRIBUTE.無し, false));
			mapNodeBase.Add(new NTNode(nodeIndex++, new List<int>() { 0, 1, 3, 5, 6 }, DataSetDef.NONINDEX, 1, DataSetDef.NONINDEX, ENUM_NTNODE_ATTRIBUTE.無し, false));
			mapNodeBase.Add(new NTNode(nodeIndex++, new List<int>() { 0, 2, 7 }, DataSetDef.NONINDEX, 1, DataSetDef.NONINDEX, ENUM_NTNODE_ATTRIBUTE.無し, false));
			mapNodeBase.Add(new NTNode(nodeIndex++, new List<int>() { 1, 8 }, DataSetDef.NONINDEX, 1, DataSetDef.NONINDEX, ENUM_NTNODE_ATTRIBUTE.無し, false));
			mapNodeBase.Add(new NTNode(nodeIndex++, new List<int>() { 2, 9 }, DataSetDef.NONINDEX, 1, DataSetDef.NONINDEX, ENUM_NTNODE_ATTRIBUTE.無し, false));
			mapNodeBase.Add(new NTNode(nodeIndex++, new List<int>() { 2, 10 }, DataSetDef.NONINDEX, 10, DataSetDef.NONINDEX, ENUM_NTNODE_ATTRIBUTE.無し, false));

			mapNodeBase.Add(new NTNode(nodeIndex++, new List<int>() { 3, 11 }, DataSetDef.NONINDEX, 1, DataSetDef.NONINDEX, ENUM_NTNODE_ATTRIBUTE.無し, false));
			mapNodeBase.Add(new NTNode(nodeIndex++, new List<int>() { 4, 9 }, DataSetDef.NONINDEX, 10, DataSetDef.NONINDEX, ENUM_NTNODE_ATTRIBUTE.無し, false));
			mapNodeBase.Add(new NTNode(nodeIndex++, new List<int>() { 5, 8, 10 }, DataSetDef.NONINDEX, 1, DataSetDef.NONINDEX, ENUM_NTNODE_ATTRIBUTE.無し, false));
			mapNodeBase.Add(new NTNode(nodeIndex++, new List<int>() { 6, 9, 14 }, DataSetDef.NONINDEX, 1, DataSetDef.NONINDEX, ENUM_NTNODE_ATTRIBUTE.無し, false));
			mapNodeBase.Add(new NTNode(nodeIndex++, new List<int>() { 7, 15 }, DataSetDef.NONINDEX, 10, DataSetDef.NONINDEX, ENUM_NTNODE_ATTRIBUTE.無し, false));

			mapNodeBase.Add(new NTNode(nodeIndex++, new List<int>() { 8, 16 }, DataSetDef.NONINDEX, 1, DataSetDef.NONINDEX, ENUM_NTNODE_ATTRIBUTE.無し, false));
			mapNodeBase.Add(new NTNode(nodeIndex++, new List<int>() { 14, 16 }, DataSetDef.NONINDEX, 1, DataSetDef.NONINDEX, ENUM_NTNODE_ATTRIBUTE.無し, false));
			mapNodeBase.Add(new NTNode(nodeIndex++, new List<int>() { 13, 15, 16 }, DataSetDef.NONINDEX, 1, DataSetDef.NONINDEX, ENUM_NTNODE_ATTRIBUTE.無し, false));
			mapNodeBase.Add(new NTNode(nodeIndex++, new List<int>() { 11, 14, 17 }, DataSetDef.NONINDEX, 1, DataSetDef.NONINDEX, ENUM_NTNODE_ATTRIBUTE.無し, false));
			mapNodeBase.Add(new NTNode(nodeIndex++, new List<int>() { 12, 13, 14, 18 }, DataSetDef.NONINDEX, 10, DataSetDef.NONINDEX, ENUM_NTNODE_ATTRIBUTE.無し, false));

			mapNodeBase.Add(new NTNode(nodeIndex++, new List<int>() { 15, 18 }, DataSetDef.NONINDEX, 1, DataSetDef.NONINDEX, ENUM_NTNODE_ATTRIBUTE.無し, false));
			mapNodeBase.Add(new NTNode(nodeIndex++, new List<int>() { 16, 17, 20 }, DataSetDef.NONINDEX, 1, DataSetDef.NONINDEX, ENUM_NTNODE_ATTRIBUTE.無し, false));

			// Slot 19 is a locked node built with the default constructor. nodeIndex is still
			// advanced so the last node gets index 20 and matches its position.
			mapNodeBase.Add(new NTNode());
			mapNodeBase[mapNodeBase.Count - 1].index = mapNodeBase.Count - 1;
			mapNodeBase[mapNodeBase.Count - 1].attribute = ENUM_NTNODE_ATTRIBUTE.ロック;
			nodeIndex++;

			mapNodeBase.Add(new NTNode(nodeIndex++, new List<int>() { 18 }, DataSetDef.NONINDEX, 1, DataSetDef.NONINDEX, ENUM_NTNODE_ATTRIBUTE.無し, false));
		}



		//マップ作る（２次元）
		private void SetMapNode_Squares()
		{
			mapNodeBase = new List<NTNode>();

			for (int h = 0; h < NODE_HEIGHT; h++)
			{
				for (int w = 0; w < NODE_WIDTH; w++)
				{
					// Neighbours follow the grid edges, in this order: up, left, right, down.
					// Corners get 2, border cells 3 and interior cells 4. For example, node 0
					// links to 1 and 7, and node 34 links to 33 and 27.
					int idx = (h * NODE_WIDTH) + w;
					//特殊ノード以外はデフォルト
					mapNodeBase.Add(new NTNode(idx, new List<int>(), DataSetDef.NONINDEX, 1, DataSetDef.NONINDEX, ENUM_NTNODE_ATTRIBUTE.無し, false));
					if (h == 0 || h == NODE_HEIGHT - 1)		//端 上下のどちらか
					{
						if (w == 0 || w == NODE_WIDTH - 1)		//４隅のどこか
						{
							mapNodeBase[idx].destIndex = new List<int>()
                            { 
                                w != 0 ? idx - 1 : idx + 1, 
                                h != 0 ? idx - NODE_WIDTH : idx + NODE_WIDTH 
                            };
						}
						else
						{
							mapNodeBase[idx].destIndex = new List<int>() 
                            { 
                                idx - 1, 
                                idx + 1, 
                                h != 0 ? idx - NODE_WIDTH : idx + NODE_WIDTH 
                            };
						}
					}
					else
					{
						if (w == 0 || w == NODE_WIDTH - 1)
						{
							mapNodeBase[idx].destIndex = new List<int>()
                            { 
                                idx - NODE_WIDTH, 
                                w != 0 ? idx - 1 : idx + 1, 
                                idx + NODE_WIDTH 
                            };
						}
						else
						{
							mapNodeBase[idx].destIndex = new List<int>()
                            { 
                                idx - NODE_WIDTH, 
                                idx - 1, 
                                idx + 1, 
                                idx + NODE_WIDTH 
                            };
						}
					}
				}
			}
		}
		//マップにコスト設定
		private void SetMapNode_Squares_Cost()
		{
			mapNodeBase[3].cost = 2;
			mapNodeBase[4].cost = 2;

			mapNodeBase[6].cost = 2;

			mapNodeBase[10].cost = 2;
			mapNodeBase[11].cost = 2;
			mapNodeBase[12].cost = 2;
			mapNodeBase[13].cost = 2;

			mapNodeBase[17].cost = 2;
			mapNodeBase[18].cost = 2;

			mapNodeBase[21].cost = 5;
			mapNodeBase[22].cost = 5;
			mapNodeBase[23].cost = 5;
			mapNodeBase[24].cost = 10;

			mapNodeBase[28].cost = 5;
			mapNodeBase[29].cost = 5;
			mapNodeBase[30].cost = 5;

			// Node 32 becomes impassable through its cost, and node 18 becomes blocked through its
			// lock attribute.
			mapNodeBase[32].cost = NTNode.CHECK_NO_COST;
			mapNodeBase[18].attribute = ENUM_NTNODE_ATTRIBUTE.ロック;
		}


		//------------------------------------ログ関連
		//ログ　常に距離計算？
		private void PrintLog()
		{
			string strdump;

			// Walks choiceNode backwards so the route prints from start to goal.
			for (int i = choiceNode.Count - 1; i >= 0; i--)
			{
				strdump = choiceNode[i].ToString();

				if (i == choiceNode.Count - 1)
				{
					strdump += "    スタート";
				}
				else if (i == 0)
				{
					strdump += "    ゴール";
				}

				Debug.Log(strdump);
			}
		}

		//ログ　コウ動できる範囲
		private void PrintLog2()
		{
			NTNode nd;
			string strdump = string.Empty;

			for (int h = 0; h < NODE_HEIGHT; h++)
			{
				for (int w = 0; w < NODE_WIDTH; w++)
				{
					nd = mapNode[(h * NODE_WIDTH) + w];
					// One character per grid cell, row by row. ■ marks a cell whose cost from the
					// start is within moveLimit.
					strdump += (nd.costFromStart <= NTNode.CHECK_NO_COST || nd.costFromStart > moveLimit ? "□" : "■");
				}
				strdump += "\n";
			}
			Debug.Log(strdump);
		}

	}
}
