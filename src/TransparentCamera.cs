/*
 * Each frame it casts a line from this object to the player, or to a temporary target while one is
 * set, and fades the first object hit to 30% alpha if it is tagged "CanUnvisible". When the first
 * hit is anything else, every faded object is restored to full alpha and forgotten. If the line
 * hits nothing, faded objects stay faded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TransparentCamera : MonoBehaviour {

    /// <summary>
    /// Faded objects awaiting restore. A blocker is added again on every frame it stays hit, so
    /// entries can repeat; restoring one twice does no harm.
    /// </summary>
    private List<GameObject> lastObjs;
    public Transform player;
    private Transform tempTarget;

    /// <summary>
    /// True means track the player; false means track tempTarget.
    /// </summary>
    private bool isCommond;

    void Start() {
        isCommond = true;
        if (player == null) {
            // Fallback lookup by object name when no player is assigned.
            player = GameObject.Find("PlayerContainer").transform;
        }
        lastObjs = new List<GameObject>();
    }

    void Update() {
        RaycastHit hit;
        if (isCommond)
        {
            if(tempTarget != null)
            {
                // Drops the old temporary target once resetTarget has switched back.
                tempTarget = null;
            }
            // Linecast reports only the first collider on the segment, so only one blocker is
            // faded per frame.
            if (Physics.Linecast(gameObject.transform.position, player.position, out hit))
            {
                GameObject o = hit.collider.gameObject;
                string tag = o.tag;
                if (!"Player".Equals(tag) && "CanUnvisible".Equals(tag))
                {
                    lastObjs.Add(o);
                    Color color = o.renderer.material.color;
                    color.a = 0.3f;
                    o.renderer.material.SetColor("_Color", color);
                }
                else
                {
                    if (lastObjs.Count > 0)
                    {
                        foreach (GameObject obj in lastObjs)
                        {
                            Color color = obj.renderer.material.color;
                            color.a = 1.0f;
                            obj.renderer.material.SetColor("_Color", color);
                        }

                        lastObjs.Clear();
                    }
                }
            }
        }
        else
        {
            // tempTarget is non-null here, because only setTarget with a non-null target clears
            // isCommond.
            if (Physics.Linecast(gameObject.transform.position, tempTarget.position, out hit))
            {
                GameObject o = hit.collider.gameObject;
                string tag = o.tag;
                if ("CanUnvisible".Equals(tag))
                {
                    lastObjs.Add(o);
                    Color color = o.renderer.material.color;
                    color.a = 0.3f;
                    o.renderer.material.SetColor("_Color", color);
                }
                else
                {
                    if (lastObjs.Count > 0)
                    {
                        foreach (GameObject obj in lastObjs)
                        {
                            Color color = obj.renderer.material.color;
                            color.a = 1.0f;
                            obj.renderer.material.SetColor("_Color", color);
                        }

                        lastObjs.Clear();
                    }
                }
            }
        }
    }

    /// <summary>
    /// set Camera t0 followed by the target in temporarily
    /// </summary>
    /// <param name="target"> Target for Cmaera following</param>
    public void setTarget(Transform target)
    {
        // A null target is ignored and the current mode is kept.
        if(target != null)
        {
            tempTarget = target;
            isCommond = false;
        }

    }

    /// <summary>
    /// reset Camera't target
    /// </summary>
    public void resetTarget()
    {
        isCommond = true;
    }

}
