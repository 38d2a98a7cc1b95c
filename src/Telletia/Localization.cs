namespace Telletia.Localization {}
