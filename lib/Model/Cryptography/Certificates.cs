/*
 * Empty concrete classes for the certificate markers, both deriving from one common base.
 */
using CryptoNG.Abstractions.Cryptography;

namespace CryptoNG.Model.Cryptography;

public class CertificateBase : ICertificateBase;

public class Certificate : CertificateBase, ICertificate;

public class CertificateFile : CertificateBase, ICertificateFile;
