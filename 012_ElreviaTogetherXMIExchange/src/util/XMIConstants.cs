using System;using com.ms.vjsharp.cor;namespace Elrevia.Together.XMIExchange.util{/// <summary> This file contains the keys from XMI Interchange Specification (OMG)
/// 
/// </summary>
public class XMIConstants
{
/// <summary> This constructor provides access to the viewType property
/// 
/// </summary>
public const string VIEW_TYPE = "viewType";
/// <summary> This constructor provides access to the $comment property
/// 
/// </summary>
public const string DOC = "$comment";
/// <summary> This constructor provides access to the $uniqueName property
/// 
/// </summary>
public const string UNIQUE_NAME = "$uniqueName";
/// <summary> This constructor provides access to the namespace property
/// 
/// </summary>
public const string NAMESPACE = "namespace";
/// <summary> This constructor provides access to the $position property
/// 
/// </summary>
public const string POSITION = "$position";
/// <summary> Replaced by NAMESPACE
/// 
/// </summary>
public const string CONST = "const";
// Rose XMI uses PHYSICAL_PACKAGE instead.
/// <summary> This constructor provides access to the $directoryPackage property
/// 
/// </summary>
public const string DIRECTORY_PACKAGE = "$directoryPackage";
/// <summary> Added for Rose 98.i XMI Schema
/// 
/// </summary>
public const string MODEL = "$model";
// Rose XMI supports both PHYSICAL_PACKAGE and DIRECTORY_PACKAGE.
/// <summary> Added for Rose 98.i XMI Schema
/// 
/// </summary>
public const string PHYSICAL_PACKAGE = "$physical_package";}}
