/*
 * A status icon that shows a skill's count and toggles a help panel on hover or touch. Create
 * stores the skill and the panel.
 */
using CoreSystem;
using DataSet;
using BattleSystem;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


namespace BattleSystem_DORREZO
{
    public class AbnormalIcon : MonoBehaviour
    {
        public Image image;
        public Text comment;
        public GameObject panel;
        public Text help;
        public string helpText;
        public SkillConfig.SkillBase sk;

        void Start()
        {

        }
        /// <summary>
        /// SetCount runs before the panel is stored; it only needs the serialized comment text.
        /// </summary>
        public void Create(SkillConfig.SkillBase skill, GameObject p, Text t)
        {
            sk = skill;
            SetCount();
            panel = p;
            help = t;
        }

        public void OnEnter()
        {
            panel.SetActive(true);
        }

        public void OnExit()
        {
            panel.SetActive(false);
        }

        /// <summary>
        /// Opens the panel if it is hidden and hides it otherwise.
        /// </summary>
        public void OnTouch()
        {
            if (!panel.activeSelf)
            {
                OnEnter();
            }
            else
            {
                OnExit();
            }
        }


        public void SetCount()
        {
            if (sk != null)
            {
                // Counts up to 100 are shown as they are, and anything above goes blank: 3 shows
                // "3", 101 shows nothing. With no skill the text is left unchanged.
                comment.text = sk.count <= 100 ? sk.count.ToString() : string.Empty;
            }
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
