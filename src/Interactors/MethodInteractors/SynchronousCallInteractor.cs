/*
 * Each MethodCall overload first passes its arguments through CheckArgument. It then closes over
 * the checked values in a Func and hands that Func to the private Call, which logs the begin, runs
 * the call, wraps the result and logs the end or the exception. Void overloads go through
 * Call<object> with an adapter lambda that returns null. The out-argument overload repeats Call's
 * steps inline, because a lambda cannot capture an out parameter. The logger is null when logging
 * is disabled, so every logger use is null-conditional.
 */
using System;

using Cynorix.InteractionManagement.Logging.Loggers;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    internal class SynchronousCallInteractor : InvokeInteractorBase, ISynchronousCallInteractor
    {
        /// <summary>
        /// For calls made by an interactor: CheckResult wraps through that caller, which reuses its
        /// existing child interactor for the same object.
        /// </summary>
        public SynchronousCallInteractor(IInfrastructureService infrastructureService, InteractorBase caller)
            : base(infrastructureService, caller)
        {
        }

        /// <summary>
        /// For calls that no interactor makes: CheckResult creates new wrappers through
        /// InteractorBase.CreateInitialWrapper.
        /// </summary>
        public SynchronousCallInteractor(IInfrastructureService infrastructureService, uint interactorId, string interfaceName)
            : base(infrastructureService, interactorId, interfaceName)
        {
        }

        public void MethodCall(Action method)
        {
            // The adapter's null result passes CheckResult unchanged, because NeedsInteractor
            // rejects null.
            Call<object>(method, false, () => { method(); return null; });
        }

        public void MethodCall<T1>(Action<T1> method, T1 arg1)
        {
            // The argument is replaced by its wrapper before the lambda runs, so the wrapped
            // method and the log both see the wrapper, not the raw value.
            arg1 = CheckArgument(arg1);
            Call<object>(method, false, () => { method(arg1); return null; }, arg1);
        }

        public void MethodCall<T1, T2>(Action<T1, T2> method, T1 arg1, T2 arg2)
        {
            // CheckArgument goes by each argument's declared type T, so a value is wrapped only
            // when T itself is a standard interface that has an interactor; the value's runtime
            // type does not count.
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            Call<object>(method, false, () => { method(arg1, arg2); return null; }, arg1, arg2);
        }

        public void MethodCall<T1, T2, T3>(Action<T1, T2, T3> method, T1 arg1, T2 arg2, T3 arg3)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            arg3 = CheckArgument(arg3);
            Call<object>(method, false, () => { method(arg1, arg2, arg3); return null; }, arg1, arg2, arg3);
        }

        public void MethodCall<T1, T2, T3, T4>(Action<T1, T2, T3, T4> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            arg3 = CheckArgument(arg3);
            arg4 = CheckArgument(arg4);
            Call<object>(method, false, () => { method(arg1, arg2, arg3, arg4); return null; }, arg1, arg2, arg3, arg4);
        }

        public void MethodCall<T1, T2, T3, T4, T5>(CustomisedAction<T1, T2, T3, T4, T5> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            arg3 = CheckArgument(arg3);
            arg4 = CheckArgument(arg4);
            arg5 = CheckArgument(arg5);
            Call<object>(method, false, () => { method(arg1, arg2, arg3, arg4, arg5); return null; }, arg1, arg2, arg3, arg4, arg5);
        }

        public TResult MethodCall<TResult>(Func<TResult> method)
        {
            // The Func needs no adapting, so it serves both as the logged delegate and as the
            // call.
            return Call(method, true, method);
        }

        public TResult MethodCall<T1, TResult>(Func<T1, TResult> method, T1 arg1)
        {
            arg1 = CheckArgument(arg1);
            // hasResult is true here, so Call logs the returned value through EndMethod(result),
            // even when that value is null.
            return Call(method, true, () => method(arg1), arg1);
        }

        public TResult MethodCall<T1, T2, TResult>(Func<T1, T2, TResult> method, T1 arg1, T2 arg2)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            return Call(method, true, () => method(arg1, arg2), arg1, arg2);
        }

        public TResult MethodCall<T1, T2, T3, TResult>(Func<T1, T2, T3, TResult> method, T1 arg1, T2 arg2, T3 arg3)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            arg3 = CheckArgument(arg3);
            return Call(method, true, () => method(arg1, arg2, arg3), arg1, arg2, arg3);
        }

        public TResult MethodCall<T1, T2, T3, T4, TResult>(Func<T1, T2, T3, T4, TResult> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            arg3 = CheckArgument(arg3);
            arg4 = CheckArgument(arg4);
            return Call(method, true, () => method(arg1, arg2, arg3, arg4), arg1, arg2, arg3, arg4);
        }

        public TResult MethodCall<T1, T2, T3, T4, T5, TResult>(Func<T1, T2, T3, T4, T5, TResult> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            arg3 = CheckArgument(arg3);
            arg4 = CheckArgument(arg4);
            arg5 = CheckArgument(arg5);
            return Call(method, true, () => method(arg1, arg2, arg3, arg4, arg5), arg1, arg2, arg3, arg4, arg5);
        }

        public TResult MethodCall<T1, TOut, TResult>(CustomisedFunc<T1, TOut, TResult> method, T1 arg1, out TOut outArg)
        {
            arg1 = CheckArgument(arg1);

            IMethodLogger logger = GetMethodLogger();
            // Only arg1 is logged at the begin; the out value is logged with the result at the
            // end.
            logger?.BeginMethod(method.Method.Name, arg1);

            TResult result;
            try
            {
                // The result is wrapped first, then the out value; the wrapped forms are what the
                // log records and the caller receives.
                result = CheckResult(method(arg1, out outArg));
                outArg = CheckResult(outArg);
            }
            catch (Exception exception)
            {
                // This also catches exceptions thrown while wrapping. The bare throw keeps the
                // original stack trace, and EndMethod is skipped.
                logger?.ReportException(exception);
                throw;
            }

            logger?.EndMethod(result, outArg);
            return result;
        }

        /// <summary>
        /// Logs the begin of the call, calls the wrapped method on this thread, checks the result and logs the end or the exception.
        /// </summary>
        private TResult Call<TResult>(Delegate method, bool hasResult, Func<TResult> call, params object[] arguments)
        {
            IMethodLogger logger = GetMethodLogger();
            // method is the original delegate, not the adapter lambda, so the log shows the name
            // of the wrapped object's method.
            logger?.BeginMethod(method.Method.Name, arguments);

            TResult result;
            try
            {
                // For void calls TResult is object and the value is null, so nothing is wrapped.
                result = CheckResult(call());
            }
            catch (Exception exception)
            {
                // A throw from the method or from CheckResult is reported, then rethrown
                // unchanged.
                logger?.ReportException(exception);
                throw;
            }

            // Separates a void call, whose null is no real result, from a call that actually
            // returned null.
            if (hasResult)
            {
                logger?.EndMethod(result);
            }
            else
            {
                logger?.EndMethod();
            }

            return result;
        }
    }
}
