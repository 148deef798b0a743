/*
 * Moves its object from a start Transform to an end Transform over 0.5 seconds with DOTween, then
 * destroys it 0.5 seconds after arriving. SetData must run before View. Entries are appended, so
 * only the first pair given is used.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TargetTrailPrefab : MonoBehaviour
{
    private List<Transform> position = new List<Transform>();


    public void SetData(Transform st, Transform ed)
    {
        position.Add(st);
        position.Add(ed);
    }

    public void View(bool target)
    {
        Init();
        if (target)
        {
            transform.DOMove(position[1].position, .5f).SetEase(Ease.Linear).OnComplete(() => { Hide(); });
        }
        else
        {
            // The curve passes a point 2 units in x from the target toward x = 0, at the
            // mid-height of both ends. With start y 0 and target (4,2,0), the point is (2,1,0).
            List<Vector3> para = new List<Vector3>
            {
                new Vector3(position[1].position.x < 0 ? position[1].position.x + 2 : position[1].position.x - 2,
                    (position[0].position.y + position[1].position.y) / 2, position[1].position.z),
                position[1].position
            };

            transform.DOPath(para.ToArray(), .5f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.Linear)
                .OnComplete(() => { Hide(); });
        }
    }

    void Init()
    {
        transform.position = position[0].position;
        
    }

    public void Hide()
    {
        Destroy(this.gameObject, .5f);
    }
}
