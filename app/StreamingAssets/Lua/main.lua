-- Called by LuaManager.StartMain with the loading view, its resource and the loading percent.
function StartMain(gameObject, resource, percent)
    print("Lua main started", gameObject, resource, percent)
end
