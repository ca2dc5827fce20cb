/*
 * Holds the guide step enum used across the beginner guide. Null is 0, so each named step's
 * integer equals its number, from One through Twenty.
 */
using UnityEngine;

public class BeginnerGuideDataType : MonoBehaviour
{
    public enum BeginnerGuideStep
    {
        Null,
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Nine,
        Ten,
        Eleven,
        Twelve,
        Thirteen,
        Fourteen,
        Fifteen,
        Sixteen,
        Seventeen,
        Eighteen,
        Nineteen,
        Twenty
    }
}
