/*
 * Abstracts a settings store keyed by form element and value name. Each getter also takes the
 * current value, and string and double values have their own overloads.
 */
using System.Windows;

namespace Zendavio.Phobo.DesignerWpf {
	public interface IConfig {
		string GetFormConfig(FrameworkElement aElement, string aValueName, string aCurrValue);
		double GetFormConfig(FrameworkElement aElement, string aValueName, double aCurrValue);

		void SetFormConfig(FrameworkElement aElement, string aValueName, string aValue);
		void SetFormConfig(FrameworkElement aElement, string aValueName, double aValue);

		bool Experimental { get; }

		void LocalUpdate();
	}
}
