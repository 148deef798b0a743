/*
 * Holds one script file as an ordered list of cuts, along with its name, tag, event, count, a
 * recorded label list and an asset name list, all serialized by data contract. A cut index can be
 * looked up by label, either by a linear search over cuts or through a dictionary built lazily
 * from cuts on first use. Both lookups send any label beginning with "Begin", and any unknown
 * label, to index 0, and both log the result.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

namespace CoreSystem.AdvSystem
{
    [DataContract]
    public class ViewControlRoot
    {
        [DataMember]
        public string fileName;

        [DataMember]
        public string fileTag;

        [DataMember]
        public string fileEvent;

        [DataMember]
        public int count;

        [DataMember]
        public List<ViewControlData> cuts;

        [DataMember]
        public List<ViewControlRoot.LabelList> labelList;

        [DataMember]
        public List<string> assets;

        /// <summary>
        /// Cache from label name to cut index; it is not serialized and is filled only by
        /// LabelFindList.
        /// </summary>
        [IgnoreDataMember]
        private Dictionary<string, int> _LabelFindList;

        [IgnoreDataMember]
        public Dictionary<string, int> LabelFindList
        {
            // The cache is built on first access and never rebuilt, so cuts must be complete
            // before the first lookup. Cuts with an empty label are skipped. Labels must be unique
            // across cuts, because Dictionary.Add throws on a duplicate key.
            get
            {
                if (this._LabelFindList == null)
                {
                    this._LabelFindList = new Dictionary<string, int>();
                    for (int i = 0; i < this.cuts.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(this.cuts[i].labelname))
                        {
                            this._LabelFindList.Add(this.cuts[i].labelname, i);
                        }
                    }
                }
                return this._LabelFindList;
            }
        }

        [IgnoreDataMember]
        public int Count
        {
            get
            {
                return this.cuts.Count;
            }
        }

        /// <summary>
        /// The lists must exist before Clear, which empties them and resets the strings to empty
        /// and count to 0.
        /// </summary>
        public ViewControlRoot()
        {
            this.cuts = new List<ViewControlData>();
            this.labelList = new List<ViewControlRoot.LabelList>();
            this.assets = new List<string>();
            this.Clear();
        }

        /// <summary>
        /// Deep-copies the cuts and labels and copies the asset list. The label cache is not copied
        /// and is rebuilt on first use.
        /// </summary>
        public ViewControlRoot(ViewControlRoot d)
        {
            this.cuts = new List<ViewControlData>();
            foreach (ViewControlData current in d.cuts)
            {
                this.cuts.Add(new ViewControlData(current));
            }
            this.labelList = new List<ViewControlRoot.LabelList>();
            foreach (ViewControlRoot.LabelList current2 in d.labelList)
            {
                this.labelList.Add(new ViewControlRoot.LabelList(current2));
            }
            this.fileName = d.fileName;
            this.fileTag = d.fileTag;
            this.fileEvent = d.fileEvent;
            this.count = d.count;
            this.assets = new List<string>(d.assets);
        }

        public void Clear()
        {
            this.cuts.Clear();
            this.labelList.Clear();
            this.fileName = string.Empty;
            this.fileTag = string.Empty;
            this.fileEvent = string.Empty;
            this.count = 0;
            this.assets.Clear();
        }

        /// <summary>
        /// Appends to labelList only; LabelFindList reads labels from the cuts themselves and never
        /// consults this list.
        /// </summary>
        public void setLabel(int i, string l)
        {
            this.labelList.Add(new ViewControlRoot.LabelList(i, l));
        }

        /// <summary>
        /// Returns the first cut whose labelname equals l. For example, "BeginScene" returns 0
        /// without searching, and a missing label also returns 0, so a caller cannot tell it apart
        /// from the first cut. l must not be null.
        /// </summary>
        public int seekLabelIndex(string l)
        {
            if (l.IndexOf("Begin") == 0)
            {
                return 0;
            }

            int num = this.cuts.FindIndex((ViewControlData a) => a.labelname == l);
            if (num == -1)
            {
                num = 0;
            }
            Debug.Log("seekLabelIndex(" + l + ")=" + num);
            return num;
        }

        /// <summary>
        /// Gives the same result as seekLabelIndex, but through the cached dictionary. Duplicate
        /// labels among cuts make building that cache throw.
        /// </summary>
        public int seekLabelIndexD(string l)
        {
            if (l.IndexOf("Begin") == 0)
            {
                return 0;
            }

            int num = 0;
            if (this.LabelFindList.ContainsKey(l))
            {
                num = this.LabelFindList[l];
            }
            Debug.Log("seekLabelIndexD(" + l + ")=" + num);
            return num;
        }

		/// <summary>
		/// A label name paired with a cut index, as stored by setLabel.
		/// </summary>
		[DataContract]
		public class LabelList
		{
			[DataMember]
			public string label;

			[DataMember]
			public int index;

			public LabelList()
			{
				this.label = string.Empty;
				this.index = 0;
			}

			public LabelList(int i, string l)
			{
				this.label = l;
				this.index = i;
			}

			public LabelList(ViewControlRoot.LabelList d)
			{
				this.label = d.label;
				this.index = d.index;
			}
		}
	}
}
