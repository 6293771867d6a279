/*
 * Shows radar markers for tracked objects. Start counts the tracked objects whose parent is
 * active. Two seconds later the coroutine copies those objects into ActivetrackedObjects in order
 * and spawns two prefab copies under each, a near marker and a border marker, kept in parallel
 * lists. Each frame Update pairs list index i with ActivetrackedObjects[i] and, by distance from
 * the radar, shows one of the pair by switching layers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Radar : MonoBehaviour {
    //Get container's all child in the array
    public GameObject[] trackedObjects; // Put all of GameObject to "trackedObjects" array
    //Generate List based on trackedobjects new Currently active object
    List<GameObject> radarObj;
    public GameObject RadarPrefeb;
    List<GameObject> borderObj;
    public float switchdistance;
    public Transform helptransform;
    GameObject[] ActivetrackedObjects;

    /// <summary>
    /// Counted once in Start; it fixes the length of the array filled by the delayed copy.
    /// </summary>
    private int activatedEnemy;

    void Start()
    {
        for (int j = 0; j < trackedObjects.Length; j++)
        {
            if (trackedObjects[j].transform.parent.gameObject.activeSelf)
            {
                activatedEnemy++;
            }
        }

        ActivetrackedObjects = new GameObject[activatedEnemy];

        radarObj = new List<GameObject>();
        borderObj = new List<GameObject>();

        StartCoroutine(wait2sec()); 
        
    }

    IEnumerator wait2sec()
    {
        // Until this delay ends, the lists stay empty and Update's loop does nothing.
        yield return new WaitForSeconds(2f);
        int i = 0, j = 0;
        while(i< trackedObjects.Length)
        {
            if (trackedObjects[i].transform.parent.gameObject.activeSelf)
            {
                ActivetrackedObjects[j] = trackedObjects[i];
                j++;
            }
            i++;
        }
        createRadarObjects();
    }

    void createRadarObjects()
    {
        for (int j = 0; j < ActivetrackedObjects.Length; j++)
        {
            if (ActivetrackedObjects[j].transform.parent.gameObject.activeSelf )
            {
                
                GameObject temp = Instantiate(RadarPrefeb, ActivetrackedObjects[j].transform.position, Quaternion.identity) as GameObject;
                // Parenting makes both copies follow the tracked object between Update calls.
                temp.transform.parent = ActivetrackedObjects[j].transform;
                radarObj.Add(temp);

                GameObject tempBorder = Instantiate(RadarPrefeb, ActivetrackedObjects[j].transform.position, Quaternion.identity) as GameObject;
                tempBorder.transform.parent = ActivetrackedObjects[j].transform;
                borderObj.Add(tempBorder);
            }
            
        }
    }

    void Update()
    {
            for (int i = 0; i < radarObj.Count; i++)
            { // Count property can promote when you add & remove object interactivelly
          
            // An exception skips only this pair of markers, and is logged.
            try
            {
                radarObj[i].transform.position = ActivetrackedObjects[i].transform.position;
            // Example: with switchdistance 10 and a target 25 units away, the border marker is
            // placed 10 units from the radar toward the target, and the near marker is hidden.
            if (Vector3.Distance(radarObj[i].transform.position, gameObject.transform.position) > switchdistance)
            {
                helptransform.LookAt(radarObj[i].transform);
                borderObj[i].transform.position = transform.position + switchdistance * helptransform.forward;
                borderObj[i].layer = LayerMask.NameToLayer("radarlayer");
                radarObj[i].layer = LayerMask.NameToLayer("invisiable");

            }
            else
            {
                borderObj[i].layer = LayerMask.NameToLayer("invisiable");
                radarObj[i].layer = LayerMask.NameToLayer("radarlayer");
            }
            
            } catch(System.Exception e)
            {
                Debug.LogError("Error : "+e);
            }
        }
    }
}
