using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Fade : MonoBehaviour
{
    public Image fadeGraphic;
    public float fadSpd;

    // Start is called before the first frame update
    void Start()
    {
        // Tweens the image alpha to fully transparent over fadSpd seconds, once, when the scene
        // starts.
        fadeGraphic.DOFade(0, fadSpd);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
