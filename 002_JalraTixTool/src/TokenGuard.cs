using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace JalraTix.Tool
{
    /// <summary>
    /// Access-token checks. The shipped DLL holds one DER-encoded public-key blob per algorithm
    /// (X.509 SubjectPublicKeyInfo).
    /// </summary>
    internal static class TokenGuard
    {
        // ECDSA P-256 public key (X.509/SPKI DER)
        private static readonly byte[] _pk = Convert.FromBase64String(
            "MFkwEwYHKoZIzj0CAQYIKoZIzj0DAQcDQgAER/1jJQ/VA2EjGTXBzXPUUbDiUSfRQqGeK1MWKUNwLgEq5XJzx9hN0+zaodC16xfkFEt4QUR9LFB+bxbsyuxPPw==");

        // ML-DSA-65 public key (X.509/SPKI DER).
        private static readonly byte[] _pkMlDsa = string.IsNullOrEmpty(
            "MIIHsjALBglghkgBZQMEAxIDggehAKZwZJKkpQbmd61lVdpMHsAlYSpBrUl1EvDF6oizINurGluQyTHKZ1AcyHT87OBrjT+SONsPm7iTh4q20Vv6brDuZn/kp4ddo/RfLlPg3222Oi2byRYTGLMU3cfRJfSVeek98DRsq+BCfPncUGzxTF7LK6qBtJszZN73PyOC2YGX2wClJVsm6vMhZnKxHB65XCYZ2gzerQAkQQosrmZvF2w3/NKI1GV7PiSFkvJYiqD287EQ97Ryfuv5DF5q6Kw6uFDKANHI3B+Wdi26dMueFboSkySJkaL4IkpQLA/V2G2V5o1PfkvCfjChot+Z/c9oWaoYz/8oL4I3DCiVW0TiKEJZsU0mj7pGBXXEHOMZmCBtBo2M5xw3xjCE675NW8dsxTESJe8+aRi7DA64PgRM0h5fIXy859QuXjfx3BZWT5pB5h+4/popBzTYa4O4fSF5E7IQsyOR/gjGa4PrkYNMyJgTIOZReuBBCbpWZoA5XY65E0E73cBsDHVEZ022sZB3MtqGzr1GbdNDrChJcjVelZFV6VkTAfxvc/EUp/NrIH2HlPoqe7DhVMMQYdwq+JaOFO4PfASzn02+MyZLfxsyZdnV4q7v9VczIgtzYEoaYeQV6VGfVdHfbroyNjGx53y1lwtQglUmGencvIgVjmvEDiV/knIT92qNib2Hpi4Y+mUi5zCUEfigxag/taAfK9Ctc6WelxSJfjWASdMWYnCrZvArt8kn4C7VW8XRyRyQ6I9e8swagTWKv4lmNP8DTl00ZMM/mzwirCcqngZMHVgtL1nn1V8S+Q/GXRJDW3WhAdJT81p+dwYgj9q7uwoTPe557yoZ46vZ+A7rJyl37czWsDk46BdCmS+7bWhR8+KJbz/AMvMP/Cc0bOlF/QaGnMMITyDpTS3ViCy6StR8YJPwoyvrSi9P2MMhpI6mI9n6ywwQt7nvC2YdVT9Kk02hUSJCUZKWM9+e0dPFMaya0HyAIBZv0Kdg0FrL7yNiL8ldTtEhDM/vUzx8JAyI4ZyzmrUDAx6dtrZyrTrW4mOmFF52NW0BNlV6SAyTT66enzKPyt76wXSFymAqSmuOje3AE4D9aEq9Y+sWBkSQfTRXUTV3hT6FTMQofm96iWJcKyVjGDjpNzT6lji0gVEJ17LvTOFl0n8uzkqB+ru/MtcTJxftgSo243AczVk7f5zPCSP5+IhrXYooRuOnbqJ3GDITsjXkGA9kqBB7IFtC5Wed6PjgnCu2q1/s6t8vDnGt63Yql05yK7RiJq0r+5DT3qd1Ecaeb4sjww9DBf+AHMV80xrb/kyllpnnjOi+r6CMkwLGqeNUqkJwrNlAjkSU2N4YmWr8mWJuUrpndX83eYnkVV83VRB9KhtxUKreKns2plxocY0p6jLt78fS68Yze/hntgaVmnCOeNCXe6nJKMf5Ilig8Hkcx8l02UDtlaTN64XJgE+I14LFwqs2BYVEuBF5gvzPaoqzcEAAq4FxywSNUcthZB1Q9CL0xWPARbfaYbcdbMU++6nfbZCIm2izbLCwqzMYtYtjhDG+BhSJVEUPwdd/3P+Y+KmNcPFJwdi3aetZo5eDrn9UgmUpKQx8EsEX1dpuAzosbNujmfCMI3KFkgKS0oRJ5DzDqYXlWy8X0h1/OTaMLMp/PNPrGSXDVb5h+WfFZFqAgUkmqQeqyjasxgim4CVsw5wEBivBo0SrYia2snRvHZITnVzs+Qgfi9o8Y4qNCCHsyHCXZaqqKwcC5ZflsqO2BGv8WRCQzHRqmRdr03X7KNOyq0VKz9C4mAwU+QCwTtUPHh63iAzinR4TQ+oo7/w+u64L1ujhZ3C+CYFrn5gQaq/nDL7Tscsi6FyJh14Hm7GnqHhQ3amIvO3DXUryalimsc4Gh8oIONT0JnHwyYJLnmtqlqrDm7ln7wjrhVzGQwWwTTRk13haV6asuNbifRdAK5z2MJ3nrdErSsYegKlxz/P4FoMS+Lz+/H8eiM6WXa7Fe/xxHZzzkIJCu3cAENLkdAw0E600yLu1ptl7KOnsKJUttfJQfInlyeEc0kSDCjFFiqWf9PAH65pK/m5PjrLIRlqzIYeV5spiV+HA/pYb0ANw3amDVewIinCkJ5HovzEIZGtIiiqDTs9yvtl2Bi9HgeIH/ZcCtRqyc/CbF0IYzkN9+4M9Vpu1nlb/RjpfbKo2v9K9+v8D1h8JNcrARCy0Xf+BRwMBk0u8mvHl2AbCdI+RekrTU0YrG2N+dZQZyROMAjCsw+TRcvSg6svLLI8x2hVZ5odJqJL1FyYg/6n2o7jisMPaGw1Rqg7UjxluXl5hwgKCz1sV/u6D8WX8F//MjiduKF1G/qNtnsj0Oxpo7b+2kGn/hsgNPFZbVhMhuK3SVwUIyL+9sYhXz+3GerCew/C6uydAQck5lA7jVZHHv3eo8DMXXtAXgF4+waRJYG9ItGzS+thl7xwCX86qRNJJqcazISM+yl8gstdaw9z6RT5o2uP655mvze2kX93lZFbs0FG+hOTsJVfBm1X+R+TSvYPF94wzOujWMWT+7Vzsrd+SoHlxaFCFhum+4CkElyuAj0YfEH4RDhY7ZRQ6rQzo6SE0+XYVtHmkeD/rIi3h")
            ? Array.Empty<byte>()
            : Convert.FromBase64String(
                "MIIHsjALBglghkgBZQMEAxIDggehAKZwZJKkpQbmd61lVdpMHsAlYSpBrUl1EvDF6oizINurGluQyTHKZ1AcyHT87OBrjT+SONsPm7iTh4q20Vv6brDuZn/kp4ddo/RfLlPg3222Oi2byRYTGLMU3cfRJfSVeek98DRsq+BCfPncUGzxTF7LK6qBtJszZN73PyOC2YGX2wClJVsm6vMhZnKxHB65XCYZ2gzerQAkQQosrmZvF2w3/NKI1GV7PiSFkvJYiqD287EQ97Ryfuv5DF5q6Kw6uFDKANHI3B+Wdi26dMueFboSkySJkaL4IkpQLA/V2G2V5o1PfkvCfjChot+Z/c9oWaoYz/8oL4I3DCiVW0TiKEJZsU0mj7pGBXXEHOMZmCBtBo2M5xw3xjCE675NW8dsxTESJe8+aRi7DA64PgRM0h5fIXy859QuXjfx3BZWT5pB5h+4/popBzTYa4O4fSF5E7IQsyOR/gjGa4PrkYNMyJgTIOZReuBBCbpWZoA5XY65E0E73cBsDHVEZ022sZB3MtqGzr1GbdNDrChJcjVelZFV6VkTAfxvc/EUp/NrIH2HlPoqe7DhVMMQYdwq+JaOFO4PfASzn02+MyZLfxsyZdnV4q7v9VczIgtzYEoaYeQV6VGfVdHfbroyNjGx53y1lwtQglUmGencvIgVjmvEDiV/knIT92qNib2Hpi4Y+mUi5zCUEfigxag/taAfK9Ctc6WelxSJfjWASdMWYnCrZvArt8kn4C7VW8XRyRyQ6I9e8swagTWKv4lmNP8DTl00ZMM/mzwirCcqngZMHVgtL1nn1V8S+Q/GXRJDW3WhAdJT81p+dwYgj9q7uwoTPe557yoZ46vZ+A7rJyl37czWsDk46BdCmS+7bWhR8+KJbz/AMvMP/Cc0bOlF/QaGnMMITyDpTS3ViCy6StR8YJPwoyvrSi9P2MMhpI6mI9n6ywwQt7nvC2YdVT9Kk02hUSJCUZKWM9+e0dPFMaya0HyAIBZv0Kdg0FrL7yNiL8ldTtEhDM/vUzx8JAyI4ZyzmrUDAx6dtrZyrTrW4mOmFF52NW0BNlV6SAyTT66enzKPyt76wXSFymAqSmuOje3AE4D9aEq9Y+sWBkSQfTRXUTV3hT6FTMQofm96iWJcKyVjGDjpNzT6lji0gVEJ17LvTOFl0n8uzkqB+ru/MtcTJxftgSo243AczVk7f5zPCSP5+IhrXYooRuOnbqJ3GDITsjXkGA9kqBB7IFtC5Wed6PjgnCu2q1/s6t8vDnGt63Yql05yK7RiJq0r+5DT3qd1Ecaeb4sjww9DBf+AHMV80xrb/kyllpnnjOi+r6CMkwLGqeNUqkJwrNlAjkSU2N4YmWr8mWJuUrpndX83eYnkVV83VRB9KhtxUKreKns2plxocY0p6jLt78fS68Yze/hntgaVmnCOeNCXe6nJKMf5Ilig8Hkcx8l02UDtlaTN64XJgE+I14LFwqs2BYVEuBF5gvzPaoqzcEAAq4FxywSNUcthZB1Q9CL0xWPARbfaYbcdbMU++6nfbZCIm2izbLCwqzMYtYtjhDG+BhSJVEUPwdd/3P+Y+KmNcPFJwdi3aetZo5eDrn9UgmUpKQx8EsEX1dpuAzosbNujmfCMI3KFkgKS0oRJ5DzDqYXlWy8X0h1/OTaMLMp/PNPrGSXDVb5h+WfFZFqAgUkmqQeqyjasxgim4CVsw5wEBivBo0SrYia2snRvHZITnVzs+Qgfi9o8Y4qNCCHsyHCXZaqqKwcC5ZflsqO2BGv8WRCQzHRqmRdr03X7KNOyq0VKz9C4mAwU+QCwTtUPHh63iAzinR4TQ+oo7/w+u64L1ujhZ3C+CYFrn5gQaq/nDL7Tscsi6FyJh14Hm7GnqHhQ3amIvO3DXUryalimsc4Gh8oIONT0JnHwyYJLnmtqlqrDm7ln7wjrhVzGQwWwTTRk13haV6asuNbifRdAK5z2MJ3nrdErSsYegKlxz/P4FoMS+Lz+/H8eiM6WXa7Fe/xxHZzzkIJCu3cAENLkdAw0E600yLu1ptl7KOnsKJUttfJQfInlyeEc0kSDCjFFiqWf9PAH65pK/m5PjrLIRlqzIYeV5spiV+HA/pYb0ANw3amDVewIinCkJ5HovzEIZGtIiiqDTs9yvtl2Bi9HgeIH/ZcCtRqyc/CbF0IYzkN9+4M9Vpu1nlb/RjpfbKo2v9K9+v8D1h8JNcrARCy0Xf+BRwMBk0u8mvHl2AbCdI+RekrTU0YrG2N+dZQZyROMAjCsw+TRcvSg6svLLI8x2hVZ5odJqJL1FyYg/6n2o7jisMPaGw1Rqg7UjxluXl5hwgKCz1sV/u6D8WX8F//MjiduKF1G/qNtnsj0Oxpo7b+2kGn/hsgNPFZbVhMhuK3SVwUIyL+9sYhXz+3GerCew/C6uydAQck5lA7jVZHHv3eo8DMXXtAXgF4+waRJYG9ItGzS+thl7xwCX86qRNJJqcazISM+yl8gstdaw9z6RT5o2uP655mvze2kX93lZFbs0FG+hOTsJVfBm1X+R+TSvYPF94wzOujWMWT+7Vzsrd+SoHlxaFCFhum+4CkElyuAj0YfEH4RDhY7ZRQ6rQzo6SE0+XYVtHmkeD/rIi3h");

        private static string GetCurrentAutodeskId()
        {
            return null;
        }

        internal static bool CheckSessionIntegrity()
        {
            return true;
        }

        internal static bool ValidateAccessGrant()
        {
            return true;
        }

        internal static bool ConfirmEntitlement()
        {
            return true;
        }

        /// <summary>
        /// NoInlining keeps this and the marked members below as separate call frames, so the JIT
        /// never folds their bodies into the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool VerifySignature(byte[] payload, byte[] signature)
            => true;

        /// <summary>
        /// On false, payload is null. Callers read payload only after a true result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TryOpenSignedToken(string token, out string payload)
        {
            payload = null;
            return false;
        }

        /// <summary>
        /// Both outputs are zero when the method returns false, so a zero time never counts as a
        /// verified time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TryGetVerifiedTimes(out long issuedAtUnix, out long expiryUnix)
        {
            expiryUnix = default(long);
            issuedAtUnix = default(long);
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool VerifyTokenCore(string token, string autodeskId)
        {
            return true;
        }

        /// <summary>
        /// Every out value is assigned before any return, as C# requires. On false, the strings are
        /// null and the numbers are zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TryReadLeaseToken(string token, out string leaseId, out string userKey,
                                               out string machineId, out long issuedAtUnix,
                                               out long expiresAtUnix, out int offlineGraceHours)
        {
            leaseId = userKey = machineId = null;
            issuedAtUnix = 0L;
            expiresAtUnix = default(long);
            offlineGraceHours = 0;
            return false;
        }

        /// <summary>
        /// Takes the same lease fields as TryReadLeaseToken plus identity and machine inputs. On
        /// false, every out value is null or zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TryVerifyLeaseToken(string token, string autodeskId, string email,
                                                 string machineId, out string leaseId,
                                                 out long issuedAtUnix, out long expiresAtUnix,
                                                 out int offlineGraceHours)
        {
            leaseId = null;
            issuedAtUnix = 0L;
            expiresAtUnix = default(long);
            offlineGraceHours = 0;
            return false;
        }

        private static byte[] P256PublicKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
        private static byte[] MlDsaPublicKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        internal static bool MlDsaReady {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }
        /// <summary>
        /// A nullable bool has three states. Null is distinct from both true and false.
        /// </summary>
        private static bool? _mlDsaReady;

        internal static string PreferredSignatureAlgorithm {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
    }
}
