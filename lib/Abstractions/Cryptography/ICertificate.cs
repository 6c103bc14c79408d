/*
 * Memberless marker for certificates, extending the shared certificate base.
 */
namespace CryptoNG.Abstractions.Cryptography;

public interface ICertificate : ICertificateBase;
