/*
 * On each enable, a hurdle takes GameManager's current colour, collects its direct children,
 * shuffles them and colours the first three. The first becomes the passable gap: its colliders
 * become triggers, it gets the game colour, and it is tagged "perfectpass" with its first child
 * tagged "sensor". The other two lose their MeshCollider and take the first two remaining palette
 * colours. The object needs at least three children, and colorsList needs at least two entries
 * once the game colour is removed.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class hurrdle : MonoBehaviour
{
   public Color gameColor;
    List<GameObject> childernList = new List<GameObject>();
    public List<Color> colorsList = new List<Color>();
    public bool isPassed;

    public GameObject textPop;

    void OnEnable()
    {
        gameColor = GameManager.color;
        getChilderns();
        randomizeList();
        randomColor();
    }

    void randomColor()
    {
        // List.Remove drops only the first matching entry.
        if (colorsList.Contains(gameColor))
        {
            colorsList.Remove(gameColor);
            
        }
        for (int i = 0; i < 3; i++)
        {
           switch(i)
            {
                case 0:
                    var mat = childernList[i].GetComponent<MeshRenderer>().material;
                    mat.SetColor("_EmissionColor", gameColor);
                    childernList[i].GetComponentInChildren<BoxCollider>().isTrigger = true;
                    childernList[i].GetComponent<MeshCollider>().isTrigger= true;
                    childernList[i].tag = "perfectpass";
                    childernList[i].transform.GetChild(0).tag = "sensor";
                    break;
                case 1:
                    // Destroy takes effect at the end of the frame. The shape keeps its colour but
                    // loses its mesh collider.
                    Destroy(childernList[i].GetComponent<MeshCollider>());
                    var mat1 = childernList[i].GetComponent<MeshRenderer>().material;
                    mat1.SetColor("_EmissionColor", colorsList[0]);
                   
                    break;
                case 2:
                    Destroy(childernList[i].GetComponent<MeshCollider>());
                    var mat2 = childernList[i].GetComponent<MeshRenderer>().material;
                    mat2.SetColor("_EmissionColor", colorsList[1]);
                  
                    break;
                default:
                    break;

            }
            }
    }

   
    void getChilderns()
    {
        // Children are appended each time OnEnable runs.
        foreach (Transform child in transform)
        {
            childernList.Add(child.gameObject);
        }
    }
    /// <summary>
    /// Fisher–Yates shuffle: each slot swaps with a random index from itself to the end, so every
    /// order is equally likely.
    /// </summary>
    void randomizeList()
    {
        for (int i = 0; i < childernList.Count; i++)
        {
            GameObject tmp = childernList[i];
            int r = Random.Range(i, childernList.Count);
            childernList[i] = childernList[r];
            childernList[r] = tmp;
        }
    }

    /// <summary>
    /// Removes the hurdle once it is out of every camera's view, but only if isPassed is set.
    /// </summary>
    private void OnBecameInvisible()
    {
        if (isPassed)
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Makes the first collider in each child's hierarchy a trigger.
    /// </summary>
    void getchildernCheckIsTriggerTrue( Transform t)
    {
        foreach (Transform child in t)
        {
            child.GetComponentInChildren<Collider>().isTrigger = true;
            
        }
        

    }
    public void textPopSpwan()
    {
    }
}
