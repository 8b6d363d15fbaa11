/*
 * Declares an empty class with no members, fields or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class Defines
{
    
}
