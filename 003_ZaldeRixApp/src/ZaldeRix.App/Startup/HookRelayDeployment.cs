/*
 * Compares the bundled relay bytes with the deployed copy by MD5 digest to decide whether the
 * deployed copy must be rewritten.
 */
using System;
using System.Security.Cryptography;
using Localization;

namespace ZaldeRix.App.Startup;

/// <summary>
/// Decides whether the bundled hook relay binaries must be written over the deployed ones.
/// </summary>
public static class HookRelayDeployment
{
	public static bool NeedsUpdate(byte[] bundledBytes, byte[] deployedBytes)
	{
		// Bundled bytes are required. A missing deployed file is passed as null and always needs
		// an update.
		if (bundledBytes == null)
			throw new ArgumentNullException(StringTable.GetString369());

		if (deployedBytes == null)
			return true;

		return !HashesMatch(bundledBytes, deployedBytes);
	}

	private static bool HashesMatch(byte[] p_First, byte[] p_Second)
	{
		using (MD5 _Hasher = MD5.Create())
		{
			byte[] _FirstHash = _Hasher.ComputeHash(p_First);
			byte[] _SecondHash = _Hasher.ComputeHash(p_Second);
			if (_FirstHash.Length != _SecondHash.Length)
				return false;

			// The digests match only when every byte is equal.
			for (int _Index = 0; _Index < _FirstHash.Length; _Index++)
			{
				if (_FirstHash[_Index] != _SecondHash[_Index])
					return false;
			}

			return true;
		}
	}
}
