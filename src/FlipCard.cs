/*
 * Plays a card flip when the component starts. The parent turns to 90 degrees on Y with the front
 * showing, and a callback swaps to the back at the edge-on point. The parent then turns back to 0;
 * each half takes 0.5 seconds.
 */
using UnityEngine;
using XLua;
using DG.Tweening;

[LuaCallCSharp(GenFlag.No)]
public class FlipCard : MonoBehaviour {

    private static FlipCard _instance;
    public Transform front;
    public Transform back;
    public GameObject parent;

	public static FlipCard Instance()
    {
        if (_instance == null)
        {
            _instance = new FlipCard();
        }
        return _instance;
    }

	void Start () {
        PlayFlipAnimaiton(front, back, parent, 0.5f);
    }

    void PlayFlipAnimaiton(Transform front, Transform back, GameObject parent, float duration)
    {
        front.gameObject.SetActive(true);
        back.gameObject.SetActive(false);

        Sequence seq = DOTween.Sequence();
        Tweener tweenerOne = parent.transform.DORotate(new Vector3(0, 90, 0), duration);
        seq.Append(tweenerOne);
        // The swap runs between the two tweens, when the card is edge-on and the change can't be
        // seen.
        seq.AppendCallback(delegate ()
        {
            front.gameObject.SetActive(false);
            back.gameObject.SetActive(true);
        });
        Tweener tweenerTwo = parent.transform.DORotate(new Vector3(0, 0, 0), duration);
        seq.Append(tweenerTwo);
    }
}
