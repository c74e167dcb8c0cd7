/*
 * Shows a randomly chosen sprite from AdList on this object's Image. Because AdLoaded is static,
 * any code that sets it back to false makes Update pick a new sprite on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class RandomAd : MonoBehaviour
{

   public static int AdNumber;
   private int randomNumber;
    public Sprite[] AdList;

    public static bool AdLoaded;

    private int nextValue;
    private bool newValue;
	// Use this for initialization
	void Start () {
        AdLoaded = false;
	}

    void Update()
    {
       
        if (AdLoaded==false)
        { 
            loadAd(); 
        }
    }

    void loadAd()
    {
       
        // The integer Range excludes its upper bound, so with 3 sprites AdNumber is 0, 1 or 2.
        AdNumber = UnityEngine.Random.Range(0, AdList.Length);
        gameObject.GetComponent<Image>().overrideSprite = AdList[AdNumber];


        AdLoaded = true;
    }
}
