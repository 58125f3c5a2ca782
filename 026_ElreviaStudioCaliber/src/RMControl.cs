/*
 * Exposes the requirement tree to COM: GetRMControl builds the tree, starts logging in a directory
 * read from the registry, passes private callbacks to the tree and wraps it as an interop window.
 * SetHost supplies the object that receives status text.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Drawing;
using System.Resources;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Windows.Forms;
using Elrevia.Studio.Interop;
using CaliberRMAddin.Control;
using CaliberRMAddin.Util;

namespace Elrevia.Studio.Caliber
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("8FE30E31-F32C-471F-AEA3-59F304950B9A")]
	public class RMControl : IRMControl
	{
		#region Member Variables
		/// <summary>
		/// Must be set through SetHost before the tree reports status text, since SetStatusBarText
		/// dereferences it.
		/// </summary>
		private IRMControlHost host;
		private VSRequirementTreeControl requirementTree = null;
		private ArrayList searchedDocs = null;
		private string bdsRegistryKey = @"SOFTWARE\Elrevia\BDS\2.0";
		#endregion

		public RMControl()
		{
		}

        #region IRMControl Members

		IInteropWindow IRMControl.GetRMControl()
		{
			// Each call builds a fresh tree and overwrites the previous reference.
			requirementTree = new VSRequirementTreeControl();

			Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
			ResourceManager resourceManager = new ResourceManager("Elrevia.Studio.Caliber", executingAssembly);

			// RootDir is read under HKEY_CURRENT_USER; the key must exist, because GetValue is
			// called on the result directly.
			RegistryKey bdsKey = Registry.CurrentUser.OpenSubKey(bdsRegistryKey);
			string rubyInstallDir = (string)bdsKey.GetValue("RootDir");
			
			Logger.Initialize(rubyInstallDir);
			
			// Instance methods are passed in as delegates so the tree calls back into this object.
			requirementTree.InitializeControl((Image)resourceManager.GetObject("caliberrm_logo.bmp"),
				new ClearPropertiesWindowDelegate(ClearPropertiesWindow), 
				new FillPropertiesWindowDelegate(FillPropertiesWindow),
				new SetStatusBarTextDelegate(SetStatusBarText),
				new FindSynchKeysInSolutionDelegate(FindSynchKeysInSolution),
				new GetSearchedDocsDelegate(GetSearchedDocs),
				new GetOpenTextDocumentsDelegate(GetOpenTextDocuments));
			return new InteropWindow((System.Windows.Forms.Control) this.requirementTree, true);
		}

		private void ClearPropertiesWindow()
		{
		}

		private void FillPropertiesWindow(ICustomTypeDescriptor propDesc)
		{
		}

		private void SetStatusBarText(string text)
		{
			host.SetStatusLine(text);
		}

		private ArrayList FindSynchKeysInSolution()
		{
			// Replaces any earlier list with an empty one; GetSearchedDocs returns null until this
			// has run.
			searchedDocs = new ArrayList();
			return searchedDocs;
		}

		private ArrayList GetSearchedDocs()
		{
			return searchedDocs;
		}

		private ArrayList GetOpenTextDocuments()
		{
			ArrayList openTextDocumentsList = new ArrayList();
			
			return openTextDocumentsList;
		}

		void IRMControl.SetHost(IRMControlHost host)
		{
            this.host = host;
		}
		#endregion
	}
}
