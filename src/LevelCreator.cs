/*
 * An editor context-menu tool that thins a hand-placed level at random. Each pass removes one
 * random entry from missionlist. The start point is placed at one of the entries that remain, and
 * one entry is removed from finallist. Every entry still left in either list is then destroyed, so
 * only the removed objects stay in the scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelCreator : MonoBehaviour
{
    public List<GameObject> missionlist;
    public List<GameObject> finallist; 
    public Transform startpoint;
    public int number = 4;

    void Start()
    {
    }

    void Update()
    {
    }

    [ContextMenu("CreatLevel")]
    void CreartLevel()
    {  
        // With number 4 and ten missions, four are pulled out and kept, and the other six are
        // destroyed below.
        for (int i=0;i<number;i++)
        {
            missionlist.RemoveAt(Random.Range(0, missionlist.Count));
        }
        int index = Random.Range(0, missionlist.Count);
        startpoint.position = missionlist[index].transform.position;
        startpoint.rotation = missionlist[index].transform.rotation;
        finallist.RemoveAt(Random.Range(0, finallist.Count));
        // Raises the start point 2.5 units along its own up axis, since Translate defaults to
        // local space.
        startpoint.Translate(0, 2.5f, 0);
        foreach (GameObject item in missionlist)
        {
            DestroyImmediate(item);
        }
        foreach (GameObject item in finallist)
        {
            DestroyImmediate(item);
        }
    }
}
