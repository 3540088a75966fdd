/*
 * Write saves value under the inherited key with Easy Save, overwriting any existing entry.
 */
using UnityEngine;

public class PlayerprefsIntWrite : PlayerprefsBase
{
    public int value;

    public void Write() {
        ES3.Save<int>(key, value);
    }
}
