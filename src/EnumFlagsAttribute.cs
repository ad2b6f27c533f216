/*
 * Marker Unity property attribute, placed on flag enum fields such as ActiveInMode.
 */
using UnityEngine;

public class EnumFlagsAttribute : PropertyAttribute
{
}
