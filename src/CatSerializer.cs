/*
 * Bundles a list of Cat objects with a local timestamp. Only the list constructor sets
 * appPauseTime, to DateTime.Now.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CatSerializer {

    public List<Cat> catData{ get; set; }
    public DateTime appPauseTime { get; set; }

    public CatSerializer()
    {

    }

    public CatSerializer(List<Cat> cats)
    {
        catData = cats;
        appPauseTime = DateTime.Now;
    }    
}
