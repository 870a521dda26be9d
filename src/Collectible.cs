/*
 * Base for pickups: subclasses override showEffect. initializeParameters must run before
 * accessCollider or the protected fields are used, since it caches the SphereCollider, sets
 * rotationfactor to 80 and stores the currency value.
 */
using UnityEngine;

public class Collectible : MonoBehaviour
{

    protected SphereCollider collectibleCollider;
    protected int rotationfactor;
    protected int currencyValue;

    public virtual void showEffect(){}

    public void initializeParameters(int value)
    {
        collectibleCollider = GetComponent<SphereCollider>();
        rotationfactor = 80;
        currencyValue = value;
    }

    public SphereCollider accessCollider
    {
        get { return collectibleCollider; }

    }
}
