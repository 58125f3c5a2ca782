/*
 * Imports model elements under names the model accepts, resolving name clashes during import.
 * setName first makes the name a legal Java identifier for some metaclasses, then sets it directly
 * when the model allows it, or otherwise calls renameOrReplace. That method either asks the user
 * or applies a choice stored in XMI11Import, and then renames by adding a numeric suffix or
 * deletes the element. renamePackageIfExists uses the same clash handling for an existing package
 * that shares the name of an incoming package.
 */
namespace Elrevia.Together.XMIExchange.util
{
    using System;
    using com.ms.vjsharp.lang;
    using Elrevia.Together.OpenAPI3.Model.Elements;
    using Elrevia.Together.OpenAPI3.Model.Enums;
    
    public class Renamer
    {
        
        /// <summary>
        /// Returns the element that carries the new name, or null when there is nothing to rename.
        /// A null element is tolerated on every pass except pass 2 of XMI11Import, where it raises
        /// an XMIException.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
        public static Element setName(Entity element, string name)
        {
            if (element == null)
            {
                if ((XMI11Import.getPass() == 2))
                {
                    throw new XMIException("xmi.import.error.cannot.set.property.null", "name");
                }
                return null;
            }
            if ((name == null))
            {
                return null;
            }
            if (((Element)element).isDeleted())
            {
                return null;
            }
            // The name is sanitised before it is compared, so a name that differs only in illegal
            // characters still counts as a change.
            name = checkJavaIdentifier(name, element);
            
            string metaclass = ((Element)element).getUniqueName().getMetaclass();
            string oldName = ((PropertyMap)element).getPropertyValue("$name");
            Element renamed = null;
            if ((!StringImpl.equals(name, oldName)))
            {
                // When the model refuses the name, typically because it is already taken, the
                // clash handling in renameOrReplace takes over.
                if (((PropertyMap)element).canSetPropertyValue("$name", name))
                {
                    Property prop = ((PropertyMap)element).setPropertyValue("$name", name);
                    renamed = element;
                }
                else
                {
                    renamed = renameOrReplace(element, name);
                }
            }
            else
            {
                renamed = element;
            }
            // This message is printed even when the name was unchanged.
            Diagnostic.print((((((metaclass + " '") 
                        + (oldName + "' successfully renamed to ")) 
                        + name))));
            return renamed;
        }
        
        /// <summary>
        /// Returns the suffixed element for RENAME and the deleted element itself for REPLACE. It
        /// returns null if the replacement type is neither of these.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
        public static Element renameOrReplace(Entity element, string name)
        {
            Element ret = null;
            
            // Replacement/Renommage en cas de fichier deja existant 
            int replace = XMI11Import.getReplacementType();
            // NONE means no choice is stored yet, so the user is asked for this clash.
            if ((replace == XMI11Import.NONE))
            {
                string messageText = XMIInterchangeMessages.getFormattedString("Do_you_want_to_replace_existing_file_or_rename_it__39", name);
                RenameDlg dlg = new RenameDlg(messageText);
                System.Windows.Forms.DialogResult choice = dlg.ShowDialog();
                // Cancelling deletes the element before aborting the whole import with a
                // CancelException.
                if (choice.Equals(System.Windows.Forms.DialogResult.Cancel))
                {
                    element.delete();
                    Diagnostic.print("Cancel import from RenameDlg");
                    throw new CancelException("canceled");
                }
                if (choice.Equals(System.Windows.Forms.DialogResult.Yes))
                {
                    Diagnostic.print("RenameDlg: REPLACE");
                    replace = XMI11Import.REPLACE;
                }
                else if (choice.Equals(System.Windows.Forms.DialogResult.No))
                {
                    Diagnostic.print("RenameDlg: RENAME");
                    replace = XMI11Import.RENAME;
                }
                // Storing the choice makes later clashes skip the dialog and reuse it.
                if (dlg.IsDontShowChecked())
                {
                    Diagnostic.print("RenameDlg: Don\'t show checked");
                    XMI11Import.setReplacementType(replace);
                }
            }
            if ((replace == XMI11Import.RENAME))
            {
                ret = rename(element, name);
            }
            else if ((replace == XMI11Import.REPLACE))
            {
                element.delete();
                ret = element;
            }
            return ret;
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/InterruptedException;")]
        public static void renamePackageIfExists(Entity root, string shapeType, Entity element)
        {
            if (element == null)
            {
                return;
            }
            string name = ((PropertyMap)element).getPropertyValue("$name");
            if (StringImpl.equals("EcoPackage", shapeType))
            {
                Entity oldpackage = getPackage(root, name);
                if (oldpackage != null)
                {
                    try
                    {
                        Element renamed = renameOrReplace(oldpackage, name);
                        if (((Element)renamed) == null)
                        {
                            throw new java.lang.InterruptedException();
                        }
                    }
                    catch (XMIException exc)
                    {
                        Diagnostic.printError(exc);
                    }
                }
            }
        }
        
        /// <summary>
        /// Scans only the direct children of parent and returns the first EcoPackage whose $name
        /// equals name, or null if there is none or name is null.
        /// </summary>
        private static Entity getPackage(Entity parent, string name)
        {
            Entity packageEntity = null;
            if ((name != null))
            {
                EntityEnumeration children = parent.childEntities();
                while (children.hasMoreElements())
                {
                    Entity child = ((Entity)(children.next()));
                    if (StringImpl.equals("EcoPackage", child.getUniqueName().getMetaclass())
                             && StringImpl.equals(name, ((PropertyMap)child).getPropertyValue("$name")))
                    {
                        packageEntity = child;
                        break;
                    }
                }
            }
            return packageEntity;
        }
        
        /// <summary>
        /// Tries suffixes 1 through 999 in order, so "Order" becomes "Order1", or "Order2" if that
        /// is taken. It keeps the unsuffixed name in originalName and throws once all 999 are
        /// refused.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
        private static Element rename(Entity element, string name)
        {
            Element ret = null;
            for (int i = 1; i < 1000; i++)
            {
                if (((PropertyMap)element).canSetPropertyValue("$name", name + i))
                {
                    Property prop = ((PropertyMap)element).setPropertyValue("$name", name + i);
                    ret = prop.getElement();
                    ((PropertyMap)element).setPropertyValue("originalName", name);
                    return ret;
                }
            }
            throw new XMIException("xmi.import.error.cannot.rename", name);
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
        private static Element replace(Entity element, string name)
        {
            return element;
        }
        
        /// <summary>
        /// Applies only to classes, packages, actors, operations and attributes; other metaclasses
        /// keep their name unchanged.
        /// </summary>
        private static string checkJavaIdentifier(string name, Entity element)
        {
            if (((name == null)
                        || element == null))
            {
                return name;
            }
            string metaclass = ((Element)element).getUniqueName().getMetaclass();
            if ((StringImpl.equals("EcoClass",  metaclass)
                        || (StringImpl.equals("EcoPackage", metaclass)
                        || (StringImpl.equals("Actor", metaclass)
                        || (StringImpl.equals("EcoOperation", metaclass)
                        || StringImpl.equals("EcoAttribute", metaclass))))))
            {
                
                bool nameChanged = false;
                string oldName = name;
                java.lang.StringBuffer nameBuffer = new java.lang.StringBuffer(name);
                for (int index = 0; index < nameBuffer.length(); index++)
                {
                    // Each character that cannot appear inside a Java identifier becomes '_', so
                    // "my-class" becomes "my_class". The first character is checked by the same
                    // rule as the rest.
                    if ((!java.lang.Character.isJavaIdentifierPart(nameBuffer.charAt(index))))
                    {
                        nameBuffer.setCharAt(index, '_');
                        nameChanged = true;
                    }
                }
                name = nameBuffer.ToString();
                // Attributes whose cleaned name appears in PROTECTED_NAMES get a trailing '_'.
                if ((StringImpl.equals("EcoAttribute", metaclass)
                            && isJavaLanguageKeyword(name)))
                {
                    nameChanged = true;
                    name = (name + "_");
                }
                // For attributes only, the name as imported is kept in @XMIName and Alias, so the
                // original stays recoverable after sanitising.
                if ((nameChanged
                            && StringImpl.equals("EcoAttribute", metaclass)))
                {
                    ((PropertyMap)element).setPropertyValue("@XMIName", oldName);
                    ((PropertyMap)element).setPropertyValue("Alias", oldName);
                }
            }
            return name;
        }
        
        /// <summary>
        /// Exact, case-sensitive linear search of PROTECTED_NAMES.
        /// </summary>
        private static bool isJavaLanguageKeyword(string name)
        {
            for (int i = 0; (i < XMIInterchangeConstants.PROTECTED_NAMES.Length); i++)
            {
                if ((StringImpl.equals(XMIInterchangeConstants.PROTECTED_NAMES[i], name)))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
