/*
 * Defines an exception type that carries an optional message and nothing else, marked
 * serializable.
 */
using UnityEngine;
using System;

[Serializable]
public class GeneralException : Exception
{
	public GeneralException(){}
	public GeneralException(string message) : base(message){}
}
