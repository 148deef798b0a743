/*
 * Builds a vertical list of prefab copies inside a panel, lets the caller fill each row through a
 * callback, and links the rows for vertical navigation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using CoreSystem;

public class coreListHandler : ComponentsBase{
	[SerializeField] private GameObject m_listPrefab;
	[SerializeField][SetComponent("ListPanel")] private GameObject m_ListPanel;
	private List<GameObject> m_Lists = new List<GameObject>();

	public int m_Max {
		get;
		set;
	}

	public List<GameObject> Lists {
		get {
			return m_Lists;
		}
	}

	// Use this for initialization
	void Start (){}

	//リスト生成
	public void DrawList (int m, UnityAction<ListHandlerEventData> ev){
		m_Max = m;
		clearList ();
		Vector2 size = m_listPrefab.GetComponent<RectTransform>().sizeDelta;
		// Prefab height is cut to an int before multiplying: a row 30.5 high and m = 4 give a
		// panel 120 high.
		int height = (int)size.y * m;
		RectTransform panel = m_ListPanel.GetComponent<RectTransform>();
		panel.sizeDelta = new Vector2(panel.sizeDelta.x, height);
		for(int i=0;i<m;i++){
			GameObject obj = Object.Instantiate<GameObject>(m_listPrefab);
			obj.transform.SetParent(m_ListPanel.transform);
			// Reset after parenting so each row keeps unit scale whatever the panel's scale is.
			obj.transform.localScale = Vector3.one;
			obj.name = i.ToString();
			RectTransform rect = obj.GetComponent<RectTransform>();
			// Rows stack downward from the top by the full prefab height: with rows 40 high, row 2
			// sits at y = -80.
			rect.anchoredPosition = new Vector2(0f, -(size.y * i));
			ListHandlerEventData data = new ListHandlerEventData();
			data.index = i;
			data.obj = obj;
			// The callback receives each row before it is added to Lists.
			ev.Invoke(data);
			m_Lists.Add(obj);
		}
		NavigationSetters.VerticalSetter(NavigationSetters.ToSelectable(m_Lists), null, null);
	}

	//リスト削除
	public void clearList (){
		for(int i=0;i<m_Lists.Count;i++){
			// Unity defers Destroy until the end of the frame, but the list is emptied at once, so
			// old rows can still exist during the frame of a redraw.
			Object.Destroy(m_Lists[i]);
		}
		m_Lists.Clear();
	}

	[System.Serializable]
	public class ListHandlerEventData{
		public int index;
		public GameObject obj;
	}
}
