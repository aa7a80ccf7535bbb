/*
 * Declares the callback signature for repositioning a parallax element's object.
 */
using UnityEngine;

public delegate void FreeParallaxElementRepositionLogicFunction(FreeParallax p, FreeParallaxElement element, float amount,GameObject obj,Renderer r);
