/*
 * Event arguments carrying sample rows; the constructor stores the caller's list itself, not a
 * copy.
 */
using System;
using System.Collections.Generic;

namespace Reporter
{
    public class ESignatureArgs : EventArgs
    {
        public List<SampleDataModel> sampleRows;
        public ESignatureArgs(List<SampleDataModel> samples)
        {
            sampleRows = samples;
        }
    }
}
