/*
 * Sets the text on the assigned UILabel, and does nothing if no label is set.
 */
using UnityEngine;

public class SetLabelContent : MonoBehaviour
{
    public UILabel _label;

    public SetLabelContent()
    {
    }

    public void SetLabel(string content){
        if(_label){
            _label.text = content;
        }
    }
}
