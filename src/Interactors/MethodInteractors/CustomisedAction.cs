namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    /// <summary>
    /// A method with five parameters and no return value, handed to <see cref="ISynchronousCallInteractor"/>.
    /// </summary>
    internal delegate void CustomisedAction<in T1, in T2, in T3, in T4, in T5>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5);

    /// <summary>
    /// A method with one parameter, one out parameter and a return value, handed to <see cref="ISynchronousCallInteractor"/>.
    /// </summary>
    internal delegate TResult CustomisedFunc<in T1, TOut, out TResult>(T1 arg1, out TOut outArg);
}
