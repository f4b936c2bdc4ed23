using Microsoft.VisualBasic.Devices;

namespace WebUpdateE.My
{
    /// <summary>
    /// The part of a Visual Basic project's My namespace that mdlCommon uses: one Computer, whose
    /// Registry reads and writes the system registry.
    /// </summary>
    internal static class MyProject
    {
        private static readonly Computer m_Computer = new Computer();

        internal static Computer Computer
        {
            get { return m_Computer; }
        }
    }
}
