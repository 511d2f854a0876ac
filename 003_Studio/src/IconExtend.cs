using UnityEngine;

/// <summary>
/// アイコン拡張機能クラスの基底クラス。アイコン全般がもつ機能を格納、
/// ユーザー定義拡張機能を適用する際はこのクラスを継承してください。
/// 
/// ※ 拡張機能内で機能実現する際、単独で動くことをご想定ください。
/// </summary>
public abstract class IconExtend : MonoBehaviour {}
