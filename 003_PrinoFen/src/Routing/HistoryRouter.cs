using System;

namespace PrinoFen.Routing;

/// <summary>
/// Resolves page view models by type through the factory and reports each one it moves to.
/// </summary>
public class HistoryRouter<T> where T : class
{
    private readonly Func<Type, T> _createViewModel;

    public HistoryRouter(Func<Type, T> createViewModel)
    {
        _createViewModel = createViewModel;
    }

    public event Action<T>? CurrentViewModelChanged;

    public void GoTo(Type viewModelType)
    {
        CurrentViewModelChanged?.Invoke(_createViewModel(viewModelType));
    }
}
