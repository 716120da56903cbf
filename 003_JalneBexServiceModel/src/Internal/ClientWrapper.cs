/*
 * Pairs a client object with the action that releases it, so callers can use a using block. The
 * three Create overloads differ in what gets disposed: the client itself, a holder the client is
 * taken from, or an arbitrary action. Dispose runs that action and swallows any exception it
 * throws.
 */
using System;

namespace JalneBex.ServiceModel.Internal
{
    public class ClientWrapper<T> : IDisposable
    {
        private T client;
        private Action disposeAction;

        private ClientWrapper(T client, Action disposeAction)
        {
            this.client = client;
            this.disposeAction = disposeAction;
        }

        public static ClientWrapper<T> Create<TImpl>(TImpl impl, Action<TImpl> disposeAction)
            where TImpl : T
        {
            if (impl == null)
            {
                throw new ArgumentException("impl");
            }

            if (disposeAction == null)
            {
                throw new ArgumentException("disposeAction");
            }

            // The action is closed over impl and receives it as TImpl, so it can call members that
            // T does not expose.
            return new ClientWrapper<T>(impl, () => disposeAction(impl));
        }

        public static ClientWrapper<T> Create<THolder>(THolder holder, Func<THolder, T> accessFunc, Action<THolder> disposeAction)
        {
            if (holder == null)
            {
                throw new ArgumentException("holder");
            }

            if (accessFunc == null)
            {
                throw new ArgumentException("accessFunc");
            }

            if (disposeAction == null)
            {
                throw new ArgumentException("disposeAction");
            }

            // accessFunc runs once, here, and the client it returns is stored. Dispose later acts
            // on the holder, not on the client.
            return new ClientWrapper<T>(accessFunc(holder), () => disposeAction(holder));
        }

        public static ClientWrapper<T> Create(T t, Action disposeAction)
        {
            if (t == null)
            {
                throw new ArgumentException("t");
            }

            if (disposeAction == null)
            {
                throw new ArgumentException("disposeAction");
            }

            return new ClientWrapper<T>(t, disposeAction);
        }

        public T Client
        {
            get
            {
                return this.client;
            }
        }

        /// <summary>
        /// Each call runs the action again, because nothing records that the wrapper was already
        /// disposed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                disposeAction();
            }
            catch (Exception)
            {
                //NOTE: We don't really care if this throws, because it would mask the original exception
            }
        }
    }
}
