/*
 * Empty marker shared by certificates and certificate files, so both can be typed alike.
 */
namespace CryptoNG.Abstractions.Cryptography;

public interface ICertificateBase;
