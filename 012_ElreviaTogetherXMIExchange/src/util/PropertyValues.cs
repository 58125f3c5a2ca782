using System;using com.ms.vjsharp.cor;namespace Elrevia.Together.XMIExchange.util{/// <summary> This file contains the values of the visibility property
/// 
/// </summary>
public class PropertyValues
{
/// <summary> Public visibility
/// 
/// </summary>
public const string VISIBILITY_PUBLIC = "0";
/// <summary> Protected visibility
/// 
/// </summary>
public const string VISIBILITY_PROTECTED = "2";
/// <summary> Private visibility
/// 
/// </summary>
public const string VISIBILITY_PRIVATE = "3";
/// <summary> Internal visibility
/// 
/// </summary>
public const string VISIBILITY_INTERNAL = "1";}}
