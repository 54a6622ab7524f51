using UnityEngine;

/// <summary>
/// A coin point: ActualPoints marks where a coin may stand, isInst and CoinObject the coin that
/// stands there.
/// </summary>
[System.Serializable]
public class pointer
{
    public GameObject ActualPoints;
    public bool isInst;
    public GameObject CoinObject;
}
