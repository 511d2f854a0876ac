/*
 * Global test hooks: a mode flag, two optional callback delegates taking any arguments, a return
 * value slot and two break flags, all null or false until other code assigns them.
 */
using UnityEngine;

/**
 * テスト用定義
 */
public class TestDefine
{
	public delegate object TestEventHandler(params object[] args);
	public static TestEventHandler TEST_CALLBACK = null;
	public static TestEventHandler TEST_DATA_TEXT_CALLBACK = null;
	public static bool TEST_MODE = false;
	public static object TEST_RETURN_VALUE = null;
	public static bool TEST_BREAK_INVALID = false;
	public static bool TEST_BREAK_FLAG = false;
}
