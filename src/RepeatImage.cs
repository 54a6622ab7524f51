/*
 * Tiles this object's sprite along world z by stacking copies at steps of the sprite's unscaled
 * depth. It parents the copies to this object and hides its own renderer.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class RepeatImage : MonoBehaviour {

    SpriteRenderer sprite; 
    void Awake () {
        sprite = GetComponent<SpriteRenderer>();
        // Dividing the world bounds by the local scale gives the size before this object's
        // scaling, which is then used as the step between copies.
        Vector3 spriteSize = new Vector3(sprite.bounds.size.x / transform.localScale.x,
                                   sprite.bounds.size.y / transform.localScale.y,
                                   sprite.bounds.size.z / transform.localScale.z);

        GameObject anObject = new GameObject();
        SpriteRenderer aRenderer =  anObject.AddComponent<SpriteRenderer>();

		anObject.transform.position = transform.position;
		anObject.transform.rotation = transform.rotation;

		aRenderer.sprite = sprite.sprite;

        GameObject o;
        // The depth is rounded before the multiply: a world depth of 2.4 gives 2*1000, so copies
        // sit at indices 1 to 1999, while a depth under 0.5 gives none.
        for (int index = 1; index < (int)Mathf.Round(sprite.bounds.size.z) * 1000; index += 1)
        {
            o = Instantiate(anObject);
			o.transform.position = transform.position + new Vector3(0, 0, spriteSize.z) * index;
			o.transform.parent = transform;
        }
		anObject.transform.parent = transform;
        sprite.enabled = false;
    }	
}
