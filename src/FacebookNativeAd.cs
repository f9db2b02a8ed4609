/*
 * Native ad component derived from AbstractNativeAd, with no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacebookNativeAd : AbstractNativeAd
{
}
