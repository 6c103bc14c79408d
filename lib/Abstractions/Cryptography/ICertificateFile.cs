/*
 * Memberless marker for certificate files, extending the shared certificate base.
 */
namespace CryptoNG.Abstractions.Cryptography;

public interface ICertificateFile : ICertificateBase;
