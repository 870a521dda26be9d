/*
 * Pairs a Hashtable of decoration props with a local timestamp. Only the Hashtable constructor
 * sets appPauseTime, to DateTime.Now.
 */
using UnityEngine;
using System;
using System.Collections;

public class DecorationPropsSerializer  {

    public Hashtable propsData{ get; set; }
    public DateTime appPauseTime { get; set; }

    public DecorationPropsSerializer() { }

    public DecorationPropsSerializer(Hashtable props)
    {
        propsData = props;
        appPauseTime = DateTime.Now;
    }
}
