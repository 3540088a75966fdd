/*
 * Keeps a coin count between 0 and max. After every change, and once at start, it publishes the
 * manager itself on the default MessageBroker so listeners can read the new value.
 */
using UnityEngine;
using UniRx;

public class CoinManager : SingletonMonoBehaviour<CoinManager>
{
    public int value;
    public int max = 99;
    // Start is called before the first frame update
    void Start()
    {
        SendCoinData();
    }

    public void AddCoin()
    {
        // Adding at max, e.g. 99, leaves the value at 99 but still publishes.
        if(value < max)
        {
            value++;
        }
        SendCoinData();
    }

    public void GainCoin()
    {
        // GainCoin removes one coin and never goes below zero.
        if(value > 0)
        {
            value--;
        }
        SendCoinData();
    }

    public void SendCoinData()
    {
        MessageBroker.Default.Publish(this);
    }

    public bool HasCoin()
    {
        if(value > 0)
        {
            return true;
        }
        return false;
    }

}
