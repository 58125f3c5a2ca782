/*
 * Keeps a registry of field classes and lets callers find a field class by its name.
 * InitializeDefineFields installs RegisterFieldClasses as the Db unit's RegisterFieldsProc
 * handler, so any call through that handler lands in RegisteredFieldClasses. FindFieldClassByName
 * then scans that list. It accepts either the full class name or the short form built by
 * ClassNameNoT. The list is created lazily on the first registration and is shared by all callers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Design.DsnDBCst;
using Elrevia.Vcl.Design.LibHelp;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.TypInfo;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.Design.DSDefine
{
	public class Unit
	{
		public static TDefineField DefineField;
		/// <summary>
		/// Created on the first RegisterFieldClasses call. Until then it is null, and
		/// FindFieldClassByName must not be called.
		/// </summary>
		internal static TList RegisteredFieldClasses;
		/// <summary>
		/// InitializeDefineFields runs last, after the Db unit's class constructor, so the handler
		/// is assigned once that unit's static state already exists.
		/// </summary>
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Windows.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Messages.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Graphics.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Controls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Forms.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.StdCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.ExtCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Buttons.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Db.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Design.DesignIntf.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Menus.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Design.DsnDBCst.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.DBConsts.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Dialogs.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Design.DSDesign.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Design.LibHelp.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.TypInfo.Unit).TypeHandle);
			InitializeDefineFields();
		}
		/// <summary>
		/// Builds a short display name by dropping a leading 'T' and then a trailing "Field",
		/// compared case-insensitively. For "TStringField", the first step gives "StringField"
		/// (length 11). Copy(Result, 7, 5) then reads "Field", and Delete removes it, leaving
		/// "String". For "TField" the result is the empty string. The name must not be empty,
		/// because its first character is read directly.
		/// </summary>
		public static string ClassNameNoT([Delphi.System.TAliasType(typeof(TFieldClass))] TField.FieldClass FieldClass)
		{
			string Result = TField.ClassName(FieldClass);
			if (Result[0] == 'T')
				Delphi.System.Unit.Delete(ref Result, 1, 1);
			// Copy and Delete use 1-based positions, so start Length-4 with count 5 covers exactly
			// the last five characters.
			if (Vcl.SysUtils.Unit.CompareText("Field", Delphi.System.Unit.Copy(Result, ((Result != null) ? Result.Length : 0) - 4, 5)) == 0)
				Delphi.System.Unit.Delete(ref Result, ((Result != null) ? Result.Length : 0) - 4, 5);
			return Result;
		}
		/// <summary>
		/// Adds each class at most once. A class already in the list is skipped, so it is neither
		/// added nor passed to RegisterClass again. A null or empty array still creates the list
		/// but registers nothing.
		/// </summary>
		internal static void RegisterFieldClasses([In] params TField.FieldClass[] FieldClasses)
		{
			if ((RegisteredFieldClasses == null))
				RegisteredFieldClasses = new TList();
			int I = 0;
			// Last is -1 for an empty array, so the guard below skips the loop. Incrementing Last
			// and looping until I == Last visits indices 0 to Length-1.
			int Last = (FieldClasses != null ? FieldClasses.Length : 0) - 1;
			if (Last >= I)
			{
				Last++;
				do
				{
					if (RegisteredFieldClasses.IndexOf(FieldClasses[I]) == -1)
					{
						RegisteredFieldClasses.Add(FieldClasses[I]);
						Vcl.Classes.Unit.RegisterClass((ClassReference)FieldClasses[I]);
					}
					I++;
				}
				while (!(I == Last));
			}
		}
		/// <summary>
		/// Performs a linear scan in registration order and returns the first class whose full name
		/// or short name matches, ignoring case. For example, "string" and "TStringField" both find
		/// TStringField. Returns null when nothing matches.
		/// </summary>
		internal static TField.FieldClass FindFieldClassByName([In] string ClassName)
		{
			TField.FieldClass FieldClass;
			int Last = RegisteredFieldClasses.Count - 1;
			int I = 0;
			if (Last >= I)
			{
				Last++;
				do
				{
					FieldClass = RegisteredFieldClasses.get_Items(I) as TField.FieldClass;
					if ((Vcl.SysUtils.Unit.CompareText(ClassName, TField.ClassName(FieldClass)) == 0) || (Vcl.SysUtils.Unit.CompareText(ClassName, Unit.ClassNameNoT(FieldClass)) == 0))
						return FieldClass;
					I++;
				}
				while (!(I == Last));
			}
			return null;
		}
		/// <summary>
		/// Replaces whatever handler RegisterFieldsProc held before with RegisterFieldClasses.
		/// </summary>
		public static void InitializeDefineFields() => Vcl.Db.Unit.RegisterFieldsProc = new Vcl.Db.RegisterFieldsHandler(Unit.RegisterFieldClasses);
	}
}
