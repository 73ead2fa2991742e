/*
 * Holds one background sprite and nothing else.
 */
using UnityEngine;

public class ShotCardProperty
{
    public Sprite Background;
}
