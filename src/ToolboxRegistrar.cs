/*
 * Reads command-line arguments to decide whether to remove, or remove and re-add, a Visual Studio
 * toolbox tab for a component assembly. Main makes two attempts, first through the DTEClass object
 * and then through the object for ProgID "VisualStudio.DTE.7.1", and each attempt's exceptions are
 * swallowed. Both attempts run RegisterComponent and then quit that instance.
 */
using System;
using System.Reflection;
using System.ComponentModel;

namespace DotNetBarToolboxRegister
{
  class ToolboxRegistrar
  {
    [STAThread]
    static void Main(string[] args)
    {
      bool unregisterOnly = false;
      string dotnetbarPath = "";
      string tabName = "DotNetBar";

      // Arguments match case-insensitively, and a later match overrides an earlier path; a path
      // containing "devcomponents.tree" also switches the tab to "TreeGX".
      for (int i = 0; i < args.Length; ++i)
      {
        string arg = args[i];
        if (arg.ToLower() == "unregister")
          unregisterOnly = true;
        else if (arg.ToLower().IndexOf("devcomponents.dotnetbar") >= 0)
          dotnetbarPath = arg;
        else if (arg.ToLower().IndexOf("devcomponents.tree") >= 0)
        {
          dotnetbarPath = arg;
          tabName = "TreeGX";
        }
      }
      EnvDTE.DTE dte;
      try
      {
        dte = new EnvDTE.DTEClass();
        try
        {
          RegisterComponent(dte, unregisterOnly, dotnetbarPath, false, tabName);
        }
        finally
        {
          // Quit sits in finally so the instance closes even when registration throws.
          dte.Quit();
        }
        dte = null;
      }
      catch { }
      {
        // This block is not part of the catch, so the second attempt runs whether or not the first
        // succeeded.
        try
        {
          dte = Activator.CreateInstance(Type.GetTypeFromProgID("VisualStudio.DTE.7.1")) as EnvDTE.DTE;
          try
          {
            RegisterComponent(dte, unregisterOnly, dotnetbarPath, false, tabName);
          }
          finally
          {
            dte.Quit();
          }
          dte = null;
        }
        catch { }
      }
    }

    static void RegisterComponent(EnvDTE.DTE dte, bool unregisterOnly, string dotnetbarPath, bool componentSingleReg, string tabName)
    {
      dte.ExecuteCommand("View.PropertiesWindow", "");
      EnvDTE.ToolBox tb = dte.Windows.Item("{B1E99781-AB81-11D0-B683-00AA00A3EE26}").Object as EnvDTE.ToolBox;
      // ToolBoxTabs is indexed from 1, and the break means only the first matching tab is deleted.
      for (int i = 1; i <= tb.ToolBoxTabs.Count; ++i)
      {
        if (tb.ToolBoxTabs.Item(i).Name.ToLower() == tabName.ToLower())
        {
          tb.ToolBoxTabs.Item(i).Delete();
          break;
        }
      }
      if (unregisterOnly)
        return;
      if (dotnetbarPath != "")
      {
        EnvDTE.ToolBoxTab tbTab = tb.ToolBoxTabs.Add(tabName);
        tbTab.Activate();

        // Main passes false in both calls, so the whole assembly is added as one toolbox entry.
        if (!componentSingleReg)
          tbTab.ToolBoxItems.Add(tabName, dotnetbarPath, EnvDTE.vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
        else
        {
          Assembly assembly = Assembly.LoadFrom(dotnetbarPath);
          Type[] types = assembly.GetExportedTypes();
          foreach (Type tp in types)
          {
            object[] attributes = tp.GetCustomAttributes(typeof(ToolboxItemAttribute), false);
            if (attributes.Length > 0 && attributes[0] is bool && (bool)attributes[0])
            {
              tbTab.ToolBoxItems.Add(tp.Name, tp, EnvDTE.vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
            }
          }
        }
      }
    }
  }
}
