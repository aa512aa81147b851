/*
 * Ties this object to the shared MNexus instance: Init stores a native pointer, subscribes
 * ElanCommand to DoCommand and initializes the nexus. Dispose reverses this by cleaning up,
 * unsubscribing and disposing the nexus, so it needs a prior Init.
 */
using System;
using System.Runtime.InteropServices;
using Torsano.Elan.MNexusLayer;

internal partial class CUNexus : IDisposable
{
    protected MNexus m_pMNexus;

    protected unsafe CPKIWrap* m_pDRALAREN;

    // Constructors
    public CUNexus()
    {
    }

    // Methods
    private void ReleaseNexus()
    {
        this.m_pMNexus.CleanUp();
        // Unsubscribing stops the shared instance from calling back into this object after
        // release.
        this.m_pMNexus.DoCommand -= new DoElanCommand(this.ElanCommand);
        IDisposable disposable = this.m_pMNexus as IDisposable;
        if (disposable != null)
        {
            disposable.Dispose();
        }
    }

    public unsafe void Init(CPKIWrap*  pE)
    {
        this.m_pDRALAREN = pE;
        this.m_pMNexus = MNexus.Instance;
        // Subscribing before Init lets commands raised during Init reach ElanCommand.
        this.m_pMNexus.DoCommand += new DoElanCommand(this.ElanCommand);
        this.m_pMNexus.Init();
    }

    // Disposal
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // The nexus is released only on explicit disposal.
        if (disposing)
        {
            this.ReleaseNexus();
        }
    }
    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }
}
