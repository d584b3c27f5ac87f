/*
 * Names UI component kinds, numbered from zero in declaration order.
 */
using UnityEngine;

public enum ComponentName
{
    GameObject ,
    Button ,
    Text ,
    Image ,
    InputField ,
    ScrollView ,
    RawImage ,
}
