/*
 * iOS version of ASdk with no overrides, so every call uses ASdk's own members.
 */
using UnityEngine;

public class IOSSdkImpl : ASdk {

    
}
