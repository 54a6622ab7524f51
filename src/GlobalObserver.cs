/*
 * A process-wide singleton that holds the chosen bear, car and scene name, with the cash balance
 * kept in PlayerPrefs.
 */
using UnityEngine;

public class GlobalObserver
{
	public int bearNumber;
	public int carNumber;
	public string NameScenes = "city0";

	public int Cash
	{
		set{
			PlayerPrefs.SetInt("cash",value);
		}
		// A missing key is created as 0 on first read. Because of this, "Cash += n" reads and
		// writes the stored value.
		get{
			if(PlayerPrefs.HasKey("cash"))
			{
				return PlayerPrefs.GetInt("cash");
			}
			else
			{
				PlayerPrefs.SetInt("cash", 0);
				return 0;
			}
		}
	}

	public static GlobalObserver inst = new GlobalObserver();
}
