/*
 * Holds inspector-editable notification entries (id, interval, gift id, flag) and an XML text
 * asset.
 */
using UnityEngine;

public class NotificationsController : MonoBehaviour
{
    public Notification[] notifications;

    //for xml
    public TextAsset xml;


    [System.Serializable]
    public class Notification
    {
        public int id;
        public int interval;
        public string giftID;
        public bool uslovna;
    }


}
