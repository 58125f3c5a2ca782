using System;using com.ms.vjsharp.cor;namespace Elrevia.Together.XMIExchange.util{/// <summary> This file contains the property keys of links
/// 
/// </summary>
public class EcoLinkProperties
{
/// <summary> This constructor provides access to the ClientNavigable property
/// 
/// </summary>
public const string CLIENT_NAVIGABLE = "ClientNavigable";
/// <summary> This constructor provides access to the SupplierNavigable property
/// 
/// </summary>
public const string SUPPLIER_NAVIGABLE = "SupplierNavigable";
/// <summary> This constructor provides access to the @associationAsClass property
/// 
/// </summary>
public const string ASSOCIATEDCLASS = "@associationAsClass";}}
