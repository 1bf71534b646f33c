/*
 * Declares a parameterless change event and a method that raises it.
 */
using System;

public interface INotifier
{
	event Action OnValuesChanged;

	void RaiseOnValuesChanged();
}
