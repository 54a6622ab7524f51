/*
 * Keeps a reusable pool of clones of one template object, where an object counts as free while its
 * own active flag is off. The constructor creates the starting clones inactive under the optional
 * parent, Get hands out free ones and grows the pool when none is left, and Reset frees them all
 * by deactivating them.
 */
using UnityEngine;
using System.Collections.Generic;

public class GOStack
{
    List<GameObject> objects = new List<GameObject>();
    GameObject parent;
    GameObject template;

    public GOStack(GameObject parent, GameObject template, int size = 20)
    {
        this.parent = parent;
        this.template = template;
        for (int i = 0; i < size; i++)
        {
            objects.Add(GameObject.Instantiate(template));
            objects[i].SetActive(false);
            if (parent != null)
            {
                objects[i].transform.SetParent(parent.transform);
            }
        }
    }

    public void Reset()
    {
        for (int i = 0; i < objects.Count; i++)
        {
            objects[i].SetActive(false);
        }
    }

    /// <summary>
    /// Get does not activate what it returns, so calling it twice without activating the first
    /// result hands back the same object.
    /// </summary>
    public GameObject Get()
    {
        for (int i = 0; i < objects.Count; i++)
        {
            if (!objects[i].activeSelf)
            {
                return objects[i];
            }
        }
        // With no free object, the pool grows by one clone, parented like the originals.
        objects.Add(GameObject.Instantiate(template));
        if (parent != null)
        {
            objects[objects.Count - 1].transform.SetParent(parent.transform);
        }
        return objects[objects.Count - 1];
    }
}
