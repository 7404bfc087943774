using java.io;
using java.lang;
using bririlin.common.cfg;
using bririlin.unity.io;
using bririlin.unity.ui;
using bririlin.unity.util;
using System;

namespace main
{
    /// <summary>
    /// Recovers from a failed record write by freeing memory and retrying the flush. Each step
    /// disposes one resource manager (common, game, select), then tries dos.Flush and stops at the
    /// first success. The finally block reloads from its listed records each manager that was
    /// reached, including after the early false return.
    /// </summary>
    public class RecordStoreResume : RecordStoreListener
    {
        public RecordStoreResume()
        {
        }

        public Boolean OnWriteRecordError(DataOutputStream dos, Exception err)
        {
            AppData apdat = AppData.GetInstance();
            JInteger zero = new JInteger(0);
            // Each row's first cell is the same zero object, so every row passes the identity test
            // below and has its manager disposed and reloaded.
            Object[][] res = {
                new object[]{zero, apdat.resCom_, new int[]{ 3 }},
                new object[]{zero, apdat.resGame_, new int[]{ 8 }},
                new object[]{zero, apdat.resSelect_, new int[]{ 9 }}
            };
            // deIdx counts the steps taken. A break at step i leaves it at i + 1, and running all
            // three leaves it at 4, which is clamped to 3.
            int deIdx = 1;
            try
            {
                for (int i = 0; i < res.Length; ++i, ++deIdx)
                {
                    if (Config.PRINT)
                    {
                        Log.Info("書き込み失敗:step-" + i, (Exception)null);
                    }
                    JInteger j = (JInteger)res[i][0];
                    if ((object)j == (object)zero)
                    {
                        if (res[i][1] == null)
                        {
                            continue;
                        }
                        ResourceManager rm2 = (ResourceManager)res[i][1];
                        if (rm2 == null)
                        {
                            continue;
                        }
                        rm2.Dispose(true);
                    }
                    try
                    {
                        dos.Flush();
                        break;
                    }
                    catch (Exception)
                    {
                        // False is returned only when the flush still fails after the last manager
                        // is disposed.
                        if (i == res.Length - 1)
                        {
                            return false;
                        }
                    }
                }
            }
            finally
            {
                if (deIdx > res.Length) deIdx = res.Length;
                for (int i = 0; i < deIdx; ++i)
                {
                    JInteger j = (JInteger)res[i][0];
                    if ((object)j == (object)zero)
                    {
                        ResourceManager rm2 = (ResourceManager)res[i][1];
                        int[] bin = (int[])res[i][2];
                        if (rm2 == null)
                        {
                            continue;
                        }
                        for (int k = 0; k < bin.Length; ++k)
                        {
                            try
                            {
                                // Each listed record is reloaded into its manager. A failed reload
                                // is ignored so the remaining managers are still restored.
                                rm2.LoadStart(RecordStore.ReadRecord(1, bin[k]), 3);
                            }
                            catch (Exception) { }
                        }
                    }
                }
            }
            return true;
        }
    }
}
