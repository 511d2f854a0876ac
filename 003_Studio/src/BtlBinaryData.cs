/*
 * Serializable abstract base with no members, placing battle data types under BinaryData.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class BtlBinaryData : BinaryData
{
}
