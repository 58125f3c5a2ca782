// The runtime's class reference and the component library's persistent and component interfaces, under the hashed
// names the first commit gives them (TSQLMonitor, TConnectionAdmin, SPParamDesc, TSQLResourceMgr).
global using __na21253d601aa31a4612b438b = Elrevia.Delphi.System.ClassReference;
global using __nf5c2e5201f92e8f1eee2e061 = Elrevia.Vcl.Classes.IComponentDesignHooks;
global using __n25f2fd84ce619450d147d096 = Elrevia.Vcl.Classes.IPersistentHooks;
