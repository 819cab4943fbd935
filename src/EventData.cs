/*
 * Plain data holder for an event's text, click-wait and item-reward settings.
 */
using UnityEngine;

public class EventData : System.Object {

    public string data;
    public bool clickWaitFlag;
    public bool itemGet;
    public int getItemNumber;

}
