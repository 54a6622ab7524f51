/*
 * Spawns coins at a list of spawn points and tracks which coin is nearest the car. Start spawns
 * one coin and starts a coroutine that walks the occupied points across frames and keeps
 * ActualGameObject on the closest coin. CreateCoin marks a point as taken through isInst and
 * CoinObject. DestroyER removes a collected coin, spawns another and frees the old point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class Pointer : MonoBehaviour 
{
    public static Pointer inst;
    [SerializeField]
    public List<pointer> ActualObjectlist;
    public GameObject ActualGameObject;
    private string ActualPoint = "azaz";
    public List<GameObject> CoinPrefab;



    void Awake () {
        inst = this;
    }
	private IEnumerator CoroActualObj()
	{
		Transform carTransform = MainController.instance.car.transform;
		while (true)
		{
			// Only one point is checked per frame, so a sweep over n occupied points spans about
			// n+1 frames and the nearest pick can trail the car.
			yield return new WaitForEndOfFrame();
			List<pointer> coinPoints = GetPointList();
			foreach (pointer element in coinPoints	)
			{
                if (element == null || element.CoinObject == null)
                {
                    continue;
                }
                // Seeds the comparison, and also replaces a target that has been cleared with the
                // next valid coin.
                if (ActualGameObject == null)
				{
					ActualGameObject = element.CoinObject;
				}
				if (isCloser(carTransform.position, element.CoinObject.transform.position, ActualGameObject.transform.position ))
				{
					ActualGameObject = element.CoinObject;
				}
				yield return new WaitForEndOfFrame();
			}
		}
	}

	private bool isCloser(Vector3 playerPos, Vector3 coinPos, Vector3 actualCoinPos)
	{
		float a = Vector3.Distance(playerPos, coinPos);
		float b = Vector3.Distance(playerPos, actualCoinPos);
		return a < b;
	}
	private void Start()
	{
		CreateCoin();
		StartCoroutine(CoroActualObj());
	}
    public void CreateCoin()
    {
		GameObject freePoint = GetrandomObject();
		if (freePoint == null)
		{
			return;
		}
		// Looks the entry up again because GetrandomObject returns only the point's GameObject.
		var point = ActualObjectlist.FirstOrDefault(el => el.ActualPoints == freePoint);
		if (point != null)
		{
			point.isInst = true;
		}		
		var coin = Instantiate<GameObject>(CoinPrefab.RandomElement());
		if (point != null)
		{
			point.CoinObject = coin;
		}
		coin.transform.position = freePoint.transform.position;
    }

	private GameObject GetrandomObject()
	{
		List<pointer> list = new List<pointer>();
		foreach (pointer element in ActualObjectlist.Where(ao => ao.ActualPoints != null &&
                                                                         !ao.isInst))
		{
			list.Add(element);
		}	
		// With three or more free points, one is chosen; with two or fewer, nothing spawns.
		if (list.Count > 2)
		{
			return list.RandomElement().ActualPoints;
		}
		return null;
	}

	private List<pointer> GetPointList()
	{
		var l = new List<pointer>();
		foreach (var element in ActualObjectlist.Where(ao => ao.CoinObject != null &&
																				 ao.isInst))
		{ 
			l.Add(element);
		}
		return l;
	}

    /// <summary>
    /// Spawns a replacement while the point that holds target is still taken, then frees that
    /// point, so each collected coin is swapped for one new coin at another point.
    /// </summary>
    public void DestroyER(GameObject target)
    {

		var point = ActualObjectlist.FirstOrDefault(el => el.CoinObject == target);

		if (target == null)
		{
			return;
		}
		Destroy(target);
		CreateCoin();
		point.isInst = false;
		point.CoinObject = null;
		// Clearing the reference lets the coroutine seed a new nearest coin on its next pass.
		if (ActualGameObject == target) {ActualGameObject = null;}
    }

	// Update is called once per frame
	void Update () 
    {

	}
}
