using System;
using System.Diagnostics;
using csDriverOEMPA;
using System.Runtime.InteropServices;

namespace WizardTemplate
{
    #region csWizardTemplate_Wizard
    public partial class csWizardTemplate : IDisposable
    {
        /// <summary>
        /// A template starts with the default specimen, wedge, probe and A-scan gate, four C-scan
        /// gates and one scan, and its wizard.
        /// </summary>
        public csWizardTemplate()
        {
            g_iCount++;
            Specimen = new csWizardSpecimen();
            Wedge = new csWizardWedge();
            Probe = new csWizardProbe();
            GateAscan = new csWizardGateAscan();
            ReallocGateCscan();
            SetScanCount(1);
            WizardNew();
        }

        /// <summary>
        /// Creates the kernel's wizard system and the channel of m_iDeviceId and links them; the
        /// wizard is enabled only when all of that worked.
        /// </summary>
        unsafe private void WizardNew()
        {
            m_bCheckWizardEnable = 0;
            m_pWizardSystem = Module1.UTKernel_WizardSystemNew();
            m_pChannel = Module1.UTKernel_ChannelsNew(m_iDeviceId);
            if (m_pWizardSystem == null || m_pChannel == null)
                return;
            if (!Module1.UTKernel_WizardLink(m_pWizardSystem, m_pChannel))
                return;
            m_bCheckWizardEnable = 1;
        }

        unsafe private void WizardDelete()
        {
            m_bCheckWizardEnable = 0;
            if (m_pChannel != null)
                Module1.UTKernel_ChannelsDelete(m_pChannel);
            if (m_pWizardSystem != null)
                Module1.UTKernel_WizardSystemDelete(m_pWizardSystem);
            m_pChannel = null;
            m_pWizardSystem = null;
        }

        /// <summary>
        /// Hands the template's settings to the wizard system (specimen, wedge, probe) and to the
        /// channel (scans, A-scan gate, C-scan gates).
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private bool WizardUpdate()
        {
            bool t_bResult = Module1.UTKernel_WizardSetSpecimen(m_pWizardSystem, (int)Specimen.Specimen, Specimen.Velocity, (int)Specimen.Wave, Specimen.Radius);
            t_bResult &= Module1.UTKernel_WizardSetWedge(m_pWizardSystem, Wedge.Enable, Wedge.Velocity, Wedge.Height, Wedge.Angle);
            t_bResult &= Module1.UTKernel_WizardSetProbe(m_pWizardSystem, Probe.ElementCount, Probe.Pitch, Probe.Frequency, Probe.Radius);
            int t_iScanCount = (aScan == null) ? 0 : aScan.Length;
            t_bResult &= Module1.UTKernel_ChannelsSetScanCount(m_pChannel, t_iScanCount);
            for (int t_iScanIndex = 0; t_iScanIndex < t_iScanCount; t_iScanIndex++)
            {
                csWizardScan t_Scan = aScan[t_iScanIndex];
                fixed (double* t_pDepth = t_Scan.DepthReception)
                {
                    t_bResult &= Module1.UTKernel_ChannelsSetScan(m_pChannel, t_iScanIndex, t_Scan.Linear, t_Scan.ElementCount, t_Scan.DepthEmission, t_pDepth, t_Scan.DepthReception.Length,
                        t_Scan.AngleStart, t_Scan.AngleStop, t_Scan.AngleStep, t_Scan.ElementStart, t_Scan.ElementStop, t_Scan.ElementStep, (int)t_Scan.DepthMode);
                }
            }
            t_bResult &= Module1.UTKernel_ChannelsSetGateAscan(m_pChannel, GateAscan.Start, GateAscan.Range, GateAscan.TimeSlot);
            for (int t_iGateIndex = 0; t_iGateIndex < csWizardTemplate.GateCsanCountMax(); t_iGateIndex++)
            {
                csWizardGateCscan t_Gate = (aGateCscan != null && t_iGateIndex < aGateCscan.Length) ? aGateCscan[t_iGateIndex] : null;
                if (t_Gate == null)
                    t_bResult &= Module1.UTKernel_ChannelsSetGateCscan(m_pChannel, t_iGateIndex, false, 0.0, 0.0, 0.0, 0, 0, 0);
                else
                    t_bResult &= Module1.UTKernel_ChannelsSetGateCscan(m_pChannel, t_iGateIndex, t_Gate.Enable, t_Gate.Start, t_Gate.Stop, t_Gate.Threshold,
                        (enumRectification)t_Gate.Rectification, (enumGateModeAmp)t_Gate.ModeAmplitude, (enumGateModeTof)t_Gate.ModeTimeOfFlight);
            }
            return t_bResult;
        }

        /// <summary>
        /// Opens the file with the system's default program (the shell's open verb) and, when
        /// asked, waits for that program to close.
        /// </summary>
        private void EditFile(string filename, [MarshalAs(UnmanagedType.U1)] bool bCloseWaiting)
        {
            ProcessStartInfo t_StartInfo = new ProcessStartInfo(filename);
            t_StartInfo.UseShellExecute = true;
            t_StartInfo.Verb = "open";
            using (Process t_Process = Process.Start(t_StartInfo))
            {
                if (bCloseWaiting && t_Process != null)
                    t_Process.WaitForExit();
            }
        }
    }
    #endregion csWizardTemplate_Wizard
}
