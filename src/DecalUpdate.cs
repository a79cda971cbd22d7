/*
 * Turns the EasyDecal's Baked flag off when the object starts, then back on 0.2 seconds later.
 */
using ch.sycoforge.Decal;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class DecalUpdate : MonoBehaviour
{
    public EasyDecal MyDical;

    IEnumerator Start()
    {
        MyDical = gameObject.GetComponent<EasyDecal>();

        MyDical.Baked = false;
        yield return new WaitForSeconds(0.2f);
        MyDical.Baked = true;
    }

}
