// A plain stand-in for Visual Studio's automation model: only the members that ToolboxRegistrar calls. The toolbox
// lasts in toolbox.txt in the current folder: a line for each tab, then one for each of its items, "\tname\tdata".
using System.Collections.Generic;
using System.IO;

namespace EnvDTE
{
  public enum vsToolBoxItemFormat { vsToolBoxItemFormatDotNETComponent }

  public class DTE
  {
    const string ToolBoxFile = "toolbox.txt";
    readonly ToolBox toolBox = new ToolBox();

    public DTE()
    {
      Windows = new Windows(toolBox);
      if (!File.Exists(ToolBoxFile))
        return;
      foreach (string line in File.ReadAllLines(ToolBoxFile))
      {
        if (line.StartsWith("\t"))
          toolBox.ToolBoxTabs.Item(toolBox.ToolBoxTabs.Count).ToolBoxItems.Lines.Add(line.Substring(1));
        else
          toolBox.ToolBoxTabs.Add(line);
      }
    }

    public Windows Windows { get; }
    /// <summary>
    /// Does nothing here, unlike Visual Studio, which runs the named command.
    /// </summary>
    public void ExecuteCommand(string commandName, string commandArgs) { }

    public void Quit()
    {
      List<string> lines = new List<string>();
      foreach (ToolBoxTab tab in toolBox.ToolBoxTabs.Tabs)
      {
        lines.Add(tab.Name);
        foreach (string item in tab.ToolBoxItems.Lines)
          lines.Add("\t" + item);
      }
      File.WriteAllLines(ToolBoxFile, lines);
    }
  }

  public class DTEClass : DTE { }

  public class Windows
  {
    const string ToolBoxKind = "{B1E99781-AB81-11D0-B683-00AA00A3EE26}";
    readonly ToolBox toolBox;
    public Windows(ToolBox toolBox) { this.toolBox = toolBox; }
    public Window Item(object index) { return new Window(ToolBoxKind.Equals(index) ? toolBox : null); }
  }

  public class Window
  {
    public Window(object obj) { Object = obj; }
    public object Object { get; }
  }

  public class ToolBox
  {
    public ToolBoxTabs ToolBoxTabs { get; } = new ToolBoxTabs();
  }

  public class ToolBoxTabs
  {
    internal readonly List<ToolBoxTab> Tabs = new List<ToolBoxTab>();
    public int Count { get { return Tabs.Count; } }
    /// <summary>
    /// Takes only a one-based number; Visual Studio's version also accepts a tab name.
    /// </summary>
    public ToolBoxTab Item(object index) { return Tabs[(int)index - 1]; }

    public ToolBoxTab Add(string name)
    {
      ToolBoxTab tab = new ToolBoxTab(name, this);
      Tabs.Add(tab);
      return tab;
    }
  }

  public class ToolBoxTab
  {
    readonly ToolBoxTabs tabs;
    public ToolBoxTab(string name, ToolBoxTabs tabs) { Name = name; this.tabs = tabs; }
    public string Name { get; }
    public ToolBoxItems ToolBoxItems { get; } = new ToolBoxItems();
    /// <summary>
    /// Does nothing here; in Visual Studio this makes the tab the active one.
    /// </summary>
    public void Activate() { }
    public void Delete() { tabs.Tabs.Remove(this); }
  }

  public class ToolBoxItems
  {
    internal readonly List<string> Lines = new List<string>();
    /// <summary>
    /// Ignores the format and returns nothing, unlike Visual Studio, which returns the new item.
    /// </summary>
    public void Add(string name, object data, vsToolBoxItemFormat format) { Lines.Add(name + "\t" + data); }
  }
}
