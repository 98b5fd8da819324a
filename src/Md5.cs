/*
 * MD5 digest in the init / update / final form that SystemManager.GetMD5Sum calls. MD5Init starts
 * a digest in the context, MD5Update feeds it the first a_length bytes of a buffer, and MD5Final
 * writes the 16-byte digest into the caller's array and releases the context's hasher. The
 * hashing itself is System.Security.Cryptography.MD5.
 */
using System;
using System.Security.Cryptography;

namespace EvteTo
{
    /// <summary>
    /// State of one running digest, from MD5Init to MD5Final.
    /// </summary>
    public class MD5_CTX
    {
        internal MD5 m_md5;
    }

    /// <summary>
    /// Computes MD5 digests through an MD5_CTX.
    /// </summary>
    public class Md5
    {
        /// <summary>
        /// Starts a new digest in a_context, creating the context if it is null.
        /// </summary>
        public void MD5Init(ref MD5_CTX a_context)
        {
            if (a_context == null)
            {
                a_context = new MD5_CTX();
            }
            a_context.m_md5 = MD5.Create();
        }

        /// <summary>
        /// Adds the first a_length bytes of a_input to the digest.
        /// </summary>
        public void MD5Update(ref MD5_CTX a_context, byte[] a_input, uint a_length)
        {
            a_context.m_md5.TransformBlock(a_input, 0, (int)a_length, null, 0);
        }

        /// <summary>
        /// Finishes the digest and copies its 16 bytes into a_digest.
        /// </summary>
        public void MD5Final(byte[] a_digest, ref MD5_CTX a_context)
        {
            a_context.m_md5.TransformFinalBlock(new byte[0], 0, 0);
            Array.Copy(a_context.m_md5.Hash, a_digest, 16);
            a_context.m_md5.Dispose();
            a_context.m_md5 = null;
        }
    }
}
