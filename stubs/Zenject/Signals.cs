// Stand-in for Zenject's signals: typed events the container creates once per declared signal class,
// and the SignalManager that keeps the declared signals to dispose them with the scene.
using System;
using System.Collections.Generic;
using ModestTree;

namespace Zenject
{
    public interface ISignal : ILateDisposable
    {
    }

    public class SignalManager : ILateDisposable
    {
        private readonly List<ISignal> _signals = new List<ISignal>();

        internal void Register(ISignal signal)
        {
            _signals.Add(signal);
        }

        public void LateDispose()
        {
            foreach (var signal in _signals)
            {
                signal.LateDispose();
            }
            _signals.Clear();
        }
    }

    public abstract class SignalBase<THandler> : ISignal where THandler : Delegate
    {
        private readonly List<THandler> _listeners = new List<THandler>();
        private bool _disposed;

        public void Listen(THandler listener)
        {
            Assert.That(!_listeners.Contains(listener), "Tried to listen to signal '{0}' twice with the same method", GetType().Name);
            _listeners.Add(listener);
        }

        // Removing a listener that is not there does nothing.
        public void Unlisten(THandler listener)
        {
            _listeners.Remove(listener);
        }

        // Runs over a copy, so listeners may unlisten (themselves or others) while it fires: one removed
        // during the fire is skipped, one added during the fire waits for the next.
        protected void Raise(Action<THandler> call)
        {
            foreach (var listener in _listeners.ToArray())
            {
                if (_listeners.Contains(listener))
                {
                    call(listener);
                }
            }
        }

        public void LateDispose()
        {
            Assert.That(!_disposed, "Tried to dispose signal '{0}' twice", GetType().Name);
            _disposed = true;
            _listeners.Clear();
        }
    }

    public abstract class Signal<TDerived> : SignalBase<Action> where TDerived : Signal<TDerived>
    {
        public void Fire()
        {
            Raise(listener => listener());
        }
    }

    public abstract class Signal<TParam, TDerived> : SignalBase<Action<TParam>> where TDerived : Signal<TParam, TDerived>
    {
        public void Fire(TParam value)
        {
            Raise(listener => listener(value));
        }
    }
}
