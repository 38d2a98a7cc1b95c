namespace Telletia.Network { }
