/*
 * Creates a single shared options object before the first scene loads and registers it with
 * SRDebugger's options registry. OnPropertyChanged raises two events with one name: the
 * SRDebugger-typed public PropertyChanged and the INotifyPropertyChanged one, which is implemented
 * explicitly over a private backing event. The nested attributes subclass SRDebugger or
 * System.ComponentModel attributes under the same names.
 */
using System;
using UnityEngine.Scripting;
using UnityEngine;

using SRDebugger.Internal;
using SRF.Service;
using System.ComponentModel;

/// <summary>
/// Keeps Unity's managed code stripping from removing this type.
/// </summary>
[Preserve]
public class SROptions : INotifyPropertyChanged
{
        	/// <summary>
        	/// Runs before any scene loads, so Current is set before scene objects read it.
        	/// </summary>
        	[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
	public static void OnStartup()
    {
		// Assigned before registration because the registry is passed Current.
		_current = new SROptions();
		SRServiceManager.GetService<InternalOptionsRegistry>().AddOptionContainer(Current);
    }
	
	private static SROptions _current;
	public static SROptions Current { get { return _current; } }

    public event SROptionsPropertyChanged PropertyChanged;

    /// <summary>
    /// Each call notifies subscribers of both events with the same property name.
    /// </summary>
    public void OnPropertyChanged(string propertyName)
    {
        if (PropertyChanged != null)
        {
            PropertyChanged(this, propertyName);
        }

        if (InterfacePropertyChangedEventHandler != null)
        {
            InterfacePropertyChangedEventHandler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Backing event for the explicit interface event, which cannot be field-like.
    /// </summary>
    event PropertyChangedEventHandler InterfacePropertyChangedEventHandler;

    event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
    {
        add { InterfacePropertyChangedEventHandler += value; }
        remove { InterfacePropertyChangedEventHandler -= value; }
    }

    #region Internal Attributes
    // You can define custom attributes for the options without depending on SRDebugger like this.
    // These versions just extend the SRDebugger version.

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public sealed class DisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
    {
        public DisplayNameAttribute(string displayName) : base(displayName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IncrementAttribute : SRDebugger.IncrementAttribute
    {
        /// <summary>
        /// Each nested attribute constructor passes its arguments straight to the base.
        /// </summary>
        public IncrementAttribute(double increment) : base(increment)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NumberRangeAttribute : SRDebugger.NumberRangeAttribute
    {
        public NumberRangeAttribute(double min, double max) : base(min, max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public sealed class SortAttribute : SRDebugger.SortAttribute
    {
        public SortAttribute(int priority) : base(priority)
        {
        }
    }
    #endregion
}
