/*
 * Attribute that accepts a Type argument; its constructor discards the argument and stores
 * nothing.
 */
using System;
using UnityEngine;




public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}
