/*
 * Shows one of two lever GameObjects and its matching sprite on one Image, picked by the
 * LiverStatus passed to SetUp, which also stores it in status.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class leverHandler : MonoBehaviour
{
    
    public LiverStatus status;

    public GameObject lD;
    public GameObject lR;

    public Sprite LDSprite;
    public Sprite LRSprite;

    public Image LImage;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void SetUp(LiverStatus stat)
    {
        status = stat;
        // Each case hides the other object before showing its own, so only one is left active.
        switch (stat)
        {
            case LiverStatus.Liver_D:
                lR.SetActive(false);
                lD.SetActive(true);
                LImage.sprite = LDSprite;
                break;
            case LiverStatus.Liver_R:
                lD.SetActive(false);
                lR.SetActive(true);
                LImage.sprite = LRSprite;
                break;
            default:
                // A value outside both members, such as a cast integer, throws.
                throw new ArgumentOutOfRangeException(nameof(stat), stat, null);
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
