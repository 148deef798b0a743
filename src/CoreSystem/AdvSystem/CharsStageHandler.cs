/*
 * Keeps ten paired character slots, each a main MoveHandler with a sub MoveHandler under it, and
 * applies scenario image data to them. SetControlComponents fills both arrays through
 * SetComponents using child paths "Sprite{i}" and "Sprite{i}/subSprite{i}", and
 * ResetControlComponents empties the arrays before refilling them. SetSprite and SetSubSprite take
 * a list of ViewImageData keyed by id, update every slot the list enables and clear the rest.
 * GetSprite and GetSubSprite return ten-entry snapshots of the slot transforms in slot order.
 */
using CoreSystem.Expander;
using CoreSystem.ScenarioCore;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace CoreSystem.AdvSystem
{
    public class CharsStageHandler : CoreMonoBehaviour
    {
        /// <summary>
        /// Several methods loop over a fixed 10 slots, so both arrays need at least ten elements or
        /// those loops throw.
        /// </summary>
        [SerializeField]
        MoveHandler[] m_Sprites = new MoveHandler[10];

        [SerializeField]
        MoveHandler[] m_subSprites = new MoveHandler[10];

        public MoveHandler[] Sprites { get { return m_Sprites; } }
        public MoveHandler[] subSprites { get { return m_subSprites; } }

        void Start()
        {
        }

        void Update()
        {
        }

        public void SetClear()
        {
            // Only the main sprite gets moveInit, and only when it is not null. setClearSprite
            // does its own null check, so an empty slot is skipped there.
            for (int i = 0; i < 10; i++)
            {
                if (m_Sprites[i] != null)
                    m_Sprites[i].moveInit();
                setClearSprite(m_Sprites[i]);
                setClearSprite(m_subSprites[i]);
            }
        }

        public void setClearSprite(MoveHandler sp)
        {
            if (sp != null)
            {
                sp.imageClear();
                // Puts the slot back to an identity local transform, so the next image starts from
                // the parent's origin, scale and rotation.
                sp.transform.localPosition = Vector3.zero;
                sp.transform.localScale = Vector3.one;
                sp.transform.localEulerAngles = Vector3.zero;
            }
        }

        /// <summary>
        /// キャラの肉付けはおかしいと思うけど、
        /// イラストのキャラデータをセットする。
        /// </summary>
        /// <param name="listobj">List char.</param>
        public void SetSprite(List<ViewImageData> listobj, bool sk, bool ed)
        {
            // キャラデータを更新した情報をアウト。
            var check = new List<bool>();

            // Holds one flag per slot. Any slot still false after the list is applied is cleared
            // below. For example, if the list enables ids 0 and 3, slots 1, 2 and 4 to 9 get
            // imageClear.
            for (int i = 0; i < m_Sprites.Length; i++)
            {
                check.Add(false);
            }

            for (int i = 0; i < listobj.Count; i++)
            {
                var o = listobj[i];

                if (o != null)
                {
                    // The id is used directly as the array index, so it must be from 0 up to the
                    // array length minus one. Otherwise indexing throws.
                    int idx = o.id;

                    if (m_Sprites[idx] != null)
                    {
                        m_Sprites[idx].spriteRenderer.enabled = o.enable;

                        // Reads back the flag it just set. A disabled entry skips the update and
                        // stays unflagged, so it is cleared afterwards.
                        if (m_Sprites[idx].spriteRenderer.enabled)
                        {
                            m_Sprites[idx].updateSpriteData(o, ed, true);
                            m_Sprites[idx].spriteBillboard.enabled = o.bill;

                            // When sk is false, the image data is applied but the slot keeps its
                            // current transform and colour.
                            if (sk)
                            {
                                m_Sprites[idx].setData2Transform(o);
                                m_Sprites[idx].setData2Color(o);
                            }

                            check[idx] = true;
                        }
                    }
                }
            }

            for (int i = 0; i < check.Count; i++)
            {
                if (!check[i] && m_Sprites[i] != null)
                    m_Sprites[i].imageClear();
            }
        }

        public void SetSubSprite(List<ViewImageData> listobj, bool sk, bool ed)
        {
            // キャラデータを更新した情報をアウト。
            var check = new List<bool>();

            for (int i = 0; i < m_subSprites.Length; i++)
            {
                check.Add(false);
            }

            for (int i = 0; i < listobj.Count; i++)
            {
                var o = listobj[i];

                if (o != null)
                {
                    var idx = o.id;

                    if (m_subSprites[idx] != null)
                    {
                        m_subSprites[idx].spriteRenderer.enabled = o.enable;

                        if (m_subSprites[idx].spriteRenderer.enabled)
                        {
                            m_subSprites[idx].updateSpriteData(o, ed, true);

                            // Sub sprites take only colour from the data and never a transform, so
                            // they follow their main sprite's position.
                            if (sk)
                            {
                                m_subSprites[idx].setData2Color(o);
                            }

                            check[idx] = true;
                        }
                    }
                }
            }

            for (int i = 0; i < check.Count; i++)
            {
                if (!check[i] && m_subSprites[i] != null)
                {
                    // Unflagged sub slots are cleared by dropping the sprite and hiding the
                    // renderer, not through imageClear.
                    m_subSprites[i].spriteRenderer.sprite = null;
                    m_subSprites[i].spriteRenderer.enabled = false;
                }
            }
        }



        /// <summary>
        /// キャラデータのトランスフォームを返却
        /// </summary>
        /// <returns>The chars.</returns>
        public List<ViewImageData> GetSprite()
        {
            var retVal = new List<ViewImageData>();

            // Index i in the result always matches slot i. An empty slot still adds a
            // ViewImageData, but its transform is left unset.
            for (int i = 0; i < 10; i++)
            {
                var view = new ViewImageData();
                retVal.Add(view);
                if (m_Sprites[i] != null)
                    view.transform = new TransformSerializer(m_Sprites[i].transform);
            }

            return retVal;
        }

        /// <summary>
        /// キャラデータのトランスフォームを返却
        /// </summary>
        /// <returns>The chars.</returns>
        public List<ViewImageData> GetSubSprite()
        {
            var retVal = new List<ViewImageData>();

            for (int i = 0; i < 10; i++)
            {
                var view = new ViewImageData();
                retVal.Add(view);
                if (m_subSprites[i] != null)
                    view.transform = new TransformSerializer(m_subSprites[i].transform);
            }

            return retVal;
        }

        /// <summary>
        /// ControlComponent をリセットします
        /// </summary>
        public override void ResetControlComponents()
        {
            for (int i = 0; i < 10; i++)
            {
                // Emptying the slots first means SetComponents receives null rather than a stale
                // reference for each slot.
                m_Sprites[i] = null;
                m_subSprites[i] = null;
            }

            SetControlComponents();
        }

        public override void SetControlComponents()
        {
            for (int i = 0; i < 10; i++)
            {
                m_Sprites[i] = SetComponents(m_Sprites[i], "Sprite" + i);
                m_subSprites[i] = SetComponents(m_subSprites[i], "Sprite" + i + "/subSprite" + i);

                // A pair is linked only when both the main sprite and its sub sprite were found.
                if (m_Sprites[i] != null && m_subSprites[i] != null)
                    m_Sprites[i].SetSpriteParent(m_subSprites[i]);
            }
        }
    }
}
