/*
 * Serializable data that pairs an animation type with lists of move and scale settings.
 */
using System;
using System.Collections.Generic;

//预制
[Serializable]
public class UIAnimationType
{
    public AnimationType animationType;
    public List<MoveAttribute> moveAttributeList;
    public List<ScaleAttribute> scaleAttributeList;
}
