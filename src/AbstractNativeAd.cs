/*
 * Empty MonoBehaviour base class for native ad components; it declares no members.
 */
using UnityEngine;

public abstract class AbstractNativeAd : MonoBehaviour
{
}
