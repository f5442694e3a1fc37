using System;

namespace QuareRel
{
    public static class ExtensionMethodsClass
    {
        /// <summary>
        /// Disposes the object when it is IDisposable; null, other objects and a failing Dispose are let be, so a
        /// clean-up step never throws.
        /// </summary>
        public static void TryDispose(this object obj)
        {
            IDisposable oDisposable = obj as IDisposable;
            if (oDisposable == null)
                return;
            try
            {
                oDisposable.Dispose();
            }
            catch (Exception)
            {
            }
        }
    }
}
