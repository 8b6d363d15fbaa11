/*
 * Serializable payment entry pairing an item type with charge id, price and granted count.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PayConfig
{
    public ItemIdEnum itemType;
    public int chargId;
    public float price;
    public int numGet;
}
