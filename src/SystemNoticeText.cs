/*
 * On Awake, reads the sysnotice TextAsset from Resources, parses it as JSON and shows the notice
 * field of its first list entry on this object's UILabel.
 */
using UnityEngine;

public class SystemNoticeText : MonoBehaviour 
{
    void Awake()
    {
        TextAsset obj = Resources.Load<TextAsset>("sysnotice");
        JSONObject note = new JSONObject(obj.text, -2, false, false);
        string notice_str = note.list[0].GetField("notice").str;
        this.GetComponent<UILabel>().text = notice_str;

    }
  
}
