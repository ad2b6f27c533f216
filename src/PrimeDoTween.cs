using DG.Tweening;
using UnityEngine;

public class PrimeDoTween : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Scales the object up from zero over a quarter second when it first appears.
        transform.DOScale(Vector3.zero, 0.25f).From();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
