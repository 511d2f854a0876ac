/*
 * Delegate type for callbacks that receive a SERVER_TYPE value, either SIM or CHAT.
 */
using UnityEngine;

public delegate void ServerResponseDelegate(SERVER_TYPE serverType);
